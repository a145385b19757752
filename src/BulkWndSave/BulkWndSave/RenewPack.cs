/*
 * Carries the changes to apply to one named window: a new scale, and or a new unit with its number
 * of decimal places. Each setter records the window name and turns on its own flag, so a caller
 * can tell which parts were supplied; calling both keeps both flags on, and the name from the
 * later call wins. Unset parts keep their defaults of scale 1.0, empty unit and zero places.
 */
using System.Windows.Forms;

namespace BulkWndSave
{
    public class RenewPack
    {
        //------------------
        //  変数
        //------------------
        private string pWndName = string.Empty;
        private double pScale = 1.0;
        private string pUnit = string.Empty;
        private bool pIsSaveScale = false;
        private bool pIsSaveUnit = false;
        private int pDecPlace = 0;

        //------------------
        //  プロパティ
        //------------------
        public void SetScale(string newWndName, double newScale)
        {
            // The flag stays on once set; nothing here clears it, so one instance only ever
            // accumulates changes.
            pIsSaveScale = true;
            pWndName = newWndName;
            pScale = newScale;
        }

        public void SetUnit(string newWndName, string newUnit, int newDecPlace)
        {
            // The unit and decimal places are always stored together, so a unit change also
            // replaces the decimal setting.
            pIsSaveUnit = true;
            pWndName = newWndName;
            pUnit = newUnit;
            pDecPlace = newDecPlace;
        }

        public string WndName
        {
            get
            {
                return pWndName;
            }
        }
        public bool IsSaveScale
        {
            get
            {
                return pIsSaveScale;
            }
        }
        public double Scale
        {
            get
            {
                return pScale;
            }
        }

        public bool IsSaveUnit
        {
            get
            {
                return pIsSaveUnit;
            }
        }
        public string Unit
        {
            get
            {
                return pUnit;
            }
        }
        public int DecPlace
        {
            get
            {
                return pDecPlace;
            }
        }
    }
}
