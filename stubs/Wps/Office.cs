// Stand-in for the WPS host's Office core (Microsoft.Office.Core: document properties and the
// ribbon's interfaces) and for Extensibility's IDTExtensibility2, through which the host loads
// the add-in: only the members the add-in and the example host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoDocProperties { msoPropertyTypeString = 4 }

    public class DocumentProperty
    {
        internal DocumentProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public dynamic Value { get; set; }
    }

    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> items = new List<DocumentProperty>();

        /// <summary>Throws when the document has no property of that name.</summary>
        public DocumentProperty this[object Index]
        {
            get
            {
                DocumentProperty p = items.FirstOrDefault(i => i.Name == (string)Index);
                if (p == null)
                    throw new ArgumentException("No document property named " + Index);
                return p;
            }
        }

        /// <summary>Throws when the document has a property of that name already.</summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            if (items.Any(i => i.Name == Name))
                throw new ArgumentException("A document property named " + Name + " exists");
            DocumentProperty p = new DocumentProperty(Name, Value);
            items.Add(p);
            return p;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToList().GetEnumerator();
        }
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void Invalidate();
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }
}

namespace Extensibility
{
    public enum ext_ConnectMode { ext_cm_Startup = 1 }
    public enum ext_DisconnectMode { ext_dm_HostShutdown = 0 }

    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}
