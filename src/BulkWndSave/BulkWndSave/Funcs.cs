/*
 * Holds process-wide state shared across the program: one UnitPack instance and a set of grid
 * column positions, each stored in a static field behind a plain get/set property. Callers record
 * where each logical column sits once, and later code reads the same numbers back instead of
 * hard-coding positions. Two helpers give grids and forms a fixed look: read-only full-row
 * selection with fixed-height rows for grids, and a sizable, manually placed, taskbar-visible
 * window for forms.
 */
using System.Windows.Forms;

using Informatix.MGDS;

namespace BulkWndSave
{
    public class Funcs
    {
        /// <summary>
        /// A single shared unit table, built once when Funcs is first used, so every caller sees
        /// the same unit names and allowed decimal places.
        /// </summary>
        public static UnitPack UnitSet = new UnitPack();

        //------------------
        //  グリッド列番号
        //------------------
        private static int pFullWndName_Column_Index = 0;
        /// <summary>
        /// Every column index starts at 0, so until a caller sets them through the properties
        /// below, all logical columns point at the first grid column.
        /// </summary>
        private static int pDispWndName_Column_Index = 0;
        private static int pPhase_Column_Index = 0;
        private static int pObject_Column_Index = 0;
        private static int pSavedScale_Column_Index = 0;
        private static int pScaleRatio_Column_Index = 0;
        private static int pNewScale_Column_Index = 0;
        private static int pSavedUnit_Column_Index = 0;
        private static int pNewUnit_Column_Index = 0;
        private static int pSavedDec_Column_Index = 0;
        private static int pNewDec_Column_Index = 0;

        //------------------
        //  プロパティ
        //------------------
        public static int t_FullWndName_Column_Index
        {
            get { return pFullWndName_Column_Index; }
            set { pFullWndName_Column_Index = value; }
        }
        /// <summary>
        /// These properties add no checks, so any integer, including a negative or out-of-range
        /// one, is stored as given and only fails later when used to index a grid.
        /// </summary>
        public static int t_DispWndName_Column_Index
        {
            get { return pDispWndName_Column_Index; }
            set { pDispWndName_Column_Index = value; }
        }
        public static int t_Phase_Column_Index
        {
            get { return pPhase_Column_Index; }
            set { pPhase_Column_Index = value; }
        }
        public static int t_Object_Column_Index
        {
            get { return pObject_Column_Index; }
            set { pObject_Column_Index = value; }
        }
        public static int t_SavedScale_Column_Index
        {
            get { return pSavedScale_Column_Index; }
            set { pSavedScale_Column_Index = value; }
        }
        public static int t_ScaleRatio_Column_Index
        {
            get { return pScaleRatio_Column_Index; }
            set { pScaleRatio_Column_Index = value; }
        }
        public static int t_NewScale_Column_Index
        {
            get { return pNewScale_Column_Index; }
            set { pNewScale_Column_Index = value; }
        }
        public static int t_SavedUnit_Column_Index
        {
            get { return pSavedUnit_Column_Index; }
            set { pSavedUnit_Column_Index = value; }
        }
        public static int t_NewUnit_Column_Index
        {
            get { return pNewUnit_Column_Index; }
            set { pNewUnit_Column_Index = value; }
        }
        public static int t_SavedDec_Column_Index
        {
            get { return pSavedDec_Column_Index; }
            set { pSavedDec_Column_Index = value; }
        }
        public static int t_NewDec_Column_Index
        {
            get { return pNewDec_Column_Index; }
            set { pNewDec_Column_Index = value; }
        }

        /// <summary>
        /// Makes the grid a read-only list in which a click selects the whole row and no rows can
        /// be added or deleted by the user.
        /// </summary>
        public static void InitDataGridView(DataGridView gv)
        {
            gv.ReadOnly = true;
            gv.AllowUserToAddRows = false;
            gv.AllowUserToDeleteRows = false;
            gv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gv.AllowUserToAddRows = false;
            // With automatic column sizing off, widths assigned in code, such as the proportional
            // widths set on panel resize, stay as assigned.
            gv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            // RowTemplate only affects rows created afterwards, so this must run before rows are
            // added for the 20-pixel, non-resizable height to apply.
            gv.RowTemplate.Height = 20;
            gv.RowTemplate.Resizable = DataGridViewTriState.False;
            gv.RowHeadersVisible = false;

        }

        /// <summary>
        /// Manual start position makes the form appear at whatever Location was set on it rather
        /// than at a place Windows chooses.
        /// </summary>
        public static void InitFormStyle(Form curForm)
        {
            curForm.FormBorderStyle = FormBorderStyle.Sizable;
            curForm.StartPosition = FormStartPosition.Manual;
            curForm.TopMost = false;
            curForm.ShowInTaskbar = true;
            curForm.ShowIcon = true;
            
        }
    }
}
