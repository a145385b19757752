/*
 * Combo-box grid column whose template is MultiComboBoxCell, so its cells edit through the
 * multi-column control.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace BulkWndSave
{
    public class MultiComboBoxColumn : DataGridViewComboBoxColumn
    {
        public MultiComboBoxColumn()
        {
            this.CellTemplate = new MultiComboBoxCell();
        }
    }
}
