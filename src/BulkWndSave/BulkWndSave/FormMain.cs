/*
 * Partial form code that shows one of two order panels to match the selected tab, and sizes the
 * first two grid columns in proportion to the first panel's width.
 */
using System;
using System.Windows.Forms;

using Informatix.MGDS;

namespace BulkWndSave
{
    public partial class FormMain : Form
    {
        private void ChangeTabPage(TabControl curTab)
        {
            // Only the first two tabs switch panels; any other selected tab leaves both panels as
            // they were.
            if (curTab.SelectedTab == curTab.TabPages[0])
            {
                pnlOrder1.Visible = true;
                pnlOrder2.Visible = false;
            }
            else if(curTab.SelectedTab == curTab.TabPages[1])
            {
                pnlOrder1.Visible = false;
                pnlOrder2.Visible = true;
            }
        }
        private void pnlOrder1_Resize(object sender, EventArgs e)
        {
            // Multiplying before dividing keeps the integer fraction exact enough: a 360-pixel
            // panel gives widths 180 and 110.
            gvScaleList.Columns[0].Width = pnlOrder1.Width * 90 / 180;
            gvScaleList.Columns[1].Width = pnlOrder1.Width * 55 / 180;
        }
        private void nudNewDec_ValueChanged(object sender, EventArgs e)
        {
        }
    }
}
