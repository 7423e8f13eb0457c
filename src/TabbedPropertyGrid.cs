using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace TermCorrectWPS
{
    /// <summary>
    /// A PropertyGrid in which Tab moves to the next property and Shift+Tab to the previous one;
    /// past the first or last property the form's next control takes the focus.
    /// </summary>
    public class TabbedPropertyGrid : PropertyGrid
    {
        private Form parent;

        public void SetParent(Form form)
        {
            parent = form;
        }

        /// <summary>
        /// Tab is taken here, before the grid's own view uses it up in ProcessDialogKey. Its value
        /// editor keeps typed text only on Return, so that text is committed before the selection moves.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData & Keys.KeyCode) != Keys.Tab || (keyData & (Keys.Control | Keys.Alt)) != 0 || SelectedGridItem == null)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            PropertyDescriptor property = SelectedGridItem.PropertyDescriptor;
            Control editor = FromHandle(msg.HWnd);
            if (editor is TextBoxBase && property != null && !property.IsReadOnly)
            {
                property.SetValue(SelectedObject, property.Converter.ConvertFromString(editor.Text));
            }
            bool forward = (keyData & Keys.Shift) == 0;
            GridItem root = SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            List<GridItem> items = Properties(root).ToList();
            int next = items.IndexOf(SelectedGridItem) + (forward ? 1 : -1);
            if (next >= 0 && next < items.Count)
            {
                SelectedGridItem = items[next];
            }
            else if (parent != null)
            {
                parent.SelectNextControl(this, forward, true, true, true);
            }
            return true;
        }

        private static IEnumerable<GridItem> Properties(GridItem item)
        {
            foreach (GridItem child in item.GridItems)
            {
                if (child.GridItemType == GridItemType.Property)
                {
                    yield return child;
                }
                foreach (GridItem grandchild in Properties(child))
                {
                    yield return grandchild;
                }
            }
        }
    }
}
