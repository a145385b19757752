/*
 * Grid combo-box cell whose editor is MultiComboBoxEditingControl, so editing it shows
 * multi-column owner-drawn items.
 */
using System;
using System.Windows.Forms;

namespace BulkWndSave
{
    public class MultiComboBoxCell : DataGridViewComboBoxCell
    {
        public override Type EditType
        {
            get
            {
                return typeof(MultiComboBoxEditingControl);
            }
        }
        public MultiComboBoxCell()
        {
        }
    }
}
