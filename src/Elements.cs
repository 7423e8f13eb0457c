/*
 * Describes the official-document elements to a PropertyGrid. Each Element carries one field's
 * label, category, description, type, converter, read-only flag and current value. Elements is a
 * list of them that implements ICustomTypeDescriptor, so a grid given the list as its selected
 * object shows one row per element instead of the list's own properties. ElementDescriptor maps an
 * element onto one row and reads and writes its Value directly, so edits in the grid land only in
 * Element.Value. DropDownItem is a converter that offers suggestions while still accepting free
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TermCorrectWPS
{
    /// <summary>
    /// One element of an official document as the property grid shows it.
    /// </summary>
    public class Element
    {
        public string Category { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        // The bookmark and document property that hold the value.
        public string Id { get; set; }
        /// <summary>
        /// Null means the row is shown and edited as a string.
        /// </summary>
        public Type ProType { get; set; }
        /// <summary>
        /// Null falls back to the converter PropertyDescriptor picks for PropertyType.
        /// </summary>
        public TypeConverter Converter { get; set; }
        public bool ReadOnly { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// The elements, each described to the property grid as one property.
    /// </summary>
    public class Elements : List<Element>, ICustomTypeDescriptor
    {
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Builds fresh descriptors on each call, one per element in list order, and ignores
            // the attribute filter, so no element is ever filtered out.
            return new PropertyDescriptorCollection(this.Select(e => (PropertyDescriptor)new ElementDescriptor(e)).ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The grid passes this list back as the component to GetValue and SetValue; the
            // descriptors ignore it and use their own element.
            return this;
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        private class ElementDescriptor : PropertyDescriptor
        {
            private readonly Element element;

            /// <summary>
            /// The element's Name becomes the row label, its Category the group the row is sorted
            /// under, and its Description the help text.
            /// </summary>
            public ElementDescriptor(Element element)
                : base(element.Name, new Attribute[] { new CategoryAttribute(element.Category), new DescriptionAttribute(element.Description) })
            {
                this.element = element;
            }

            public override Type ComponentType { get { return typeof(Elements); } }
            public override bool IsReadOnly { get { return element.ReadOnly; } }
            public override Type PropertyType { get { return element.ProType ?? typeof(string); } }
            public override TypeConverter Converter { get { return element.Converter ?? base.Converter; } }

            public override object GetValue(object component)
            {
                return element.Value;
            }

            public override void SetValue(object component, object value)
            {
                element.Value = value;
                // Raises ValueChanged so handlers added through AddValueChanged learn of the edit.
                OnValueChanged(component, EventArgs.Empty);
            }

            /// <summary>
            /// No default exists, so reset is never offered and ResetValue does nothing.
            /// </summary>
            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Offers the given strings in a field's drop-down and still takes any typed value.
    /// </summary>
    public class DropDownItem : StringConverter
    {
        private readonly string[] items;

        public DropDownItem(string[] items)
        {
            this.items = items;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // False lets the user type a value that is not among the items; true would make the
            // grid accept only the listed strings.
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(items);
        }
    }
}
