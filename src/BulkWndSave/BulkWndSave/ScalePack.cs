/*
 * Pairs a numeric scale with a ratio and exposes both as strings, so reflection-based combo
 * drawing can show them as the Scale and Ratio columns.
 */
using System.Windows.Forms;

namespace BulkWndSave
{
    public class ScalePack
    {
        //------------------
        //  プロパティ
        //------------------
        public double dRatio = 0;
        public double dScale = 1.0;

        public ScalePack(double newScale, double newRatio)
        {
            dScale = newScale;
            dRatio = newRatio;
        }

        public string Scale
        {
            get
            { 
                // Uses the current culture's default number format, so the decimal separator
                // follows the system settings.
                return dScale.ToString(); 
            }
        }
        public string Ratio
        {
            get 
            {
                // The P1 format multiplies by 100 and keeps one decimal, so a ratio of 0.5 shows
                // as 50.0 with a culture-placed percent sign.
                return dRatio.ToString("P1");
            }
        }
        public string displayScale
        {
            get
            {
                return dScale.ToString();
            }
        }

    }
}
