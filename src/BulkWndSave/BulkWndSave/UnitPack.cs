/*
 * Builds a fixed table of length units, each with a save name, a display name and the
 * decimal-place choices allowed for it. The constructor zips three parallel arrays by position, so
 * they must stay equal in length and in the same order; a longer name array would index past the
 * other two. Display names fall back to the save name when no local name is given, and lookups
 * compare exact, case-sensitive strings. Lookups between display and save names return an empty
 * string when nothing matches, while the decimal lookup returns null. CheckValue combines these
 * checks and shows an error box describing the problem before returning false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BulkWndSave
{
    public class UnitPack
    {
        //------------------
        //  変数
        //------------------
        private string[] cUkUnitList = { "mm", "cm", "Inches", "m", "km", "Feet", "Feet+Inch", "Imperial", "Miles", "Ken", "Shaku", "Sun", "Bu", "NauticalMiles" };
        /// <summary>
        /// An empty entry means the unit has no separate display name, so its save name is shown
        /// instead.
        /// </summary>
        private string[] cJpUnitList = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "間", "尺", "寸", "分", "海里" };
        /// <summary>
        /// Each number is the highest decimal place allowed for the unit at the same position; -1
        /// selects a fixed list of choices rather than a 0-to-N range.
        /// </summary>
        private int[] cDecMaxList = { 3, 4, 4, 6, 9, 5, 4, -1, 9, 6, 5, 4, 3, 9 };
        private List<UnitItem> ItemList = new List<UnitItem>();

        public UnitPack()
        {
            // The list is freshly created just above, so clearing it only matters if the
            // constructor's filling logic is ever moved or repeated.
            ItemList.Clear();
            for (int loop = 0; loop < cUkUnitList.Length; loop++)
            {
                ItemList.Add(new UnitItem(cUkUnitList[loop], cJpUnitList[loop], cDecMaxList[loop]));
            }
        }
        public string[] GetDispArray()
        {
            List<string> DispList = new List<string>();
            foreach (UnitItem item in ItemList)
            {
                DispList.Add(item.DispName);
            }
            return DispList.ToArray();
        }
        /// <summary>
        /// Returns the same array instance the unit item holds, so a caller that changes an element
        /// changes it for every later lookup.
        /// </summary>
        public string[] GetDecArray(string CurUnit)
        {
            foreach (UnitItem item in ItemList)
            {
                if (item.DispName.Equals(CurUnit))
                {
                    return item.DecPlaces;
                }
            }
            return null;
        }
        /// <summary>
        /// Example: unit mm allows 0 to 3, so a decimal place of 5 fails and the message lists 0,
        /// 1, 2, 3; sHead is prefixed to each message to say which input failed.
        /// </summary>
        public bool CheckValue(string CurUnit, string CurDecPlace, string sHead)
        {
            string[] DecArray = GetDecArray(CurUnit);
            if (DecArray == null)
            {
                MessageBox.Show("エラー：" + sHead + "誤った単位が入力されています。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            List<string> sDecArray = new List<string>(DecArray);
            // Matching is by exact string, so a value such as a full-width digit or one with
            // spaces is rejected even if it reads as a valid number.
            if (!sDecArray.Contains(CurDecPlace))
            {
                string sMsg = string.Empty;
                foreach (string sDec in sDecArray)
                {
                    if (sMsg != string.Empty)
                    {
                        sMsg = sMsg + ", ";
                    }
                    sMsg = sMsg + sDec;
                }
                string sCaption = "※単位「" + CurUnit + "」に指定可能な小数位は、半角数値の「" + sMsg + "」です。";
                MessageBox.Show("エラー：" + sHead + "誤った小数位が入力されています。" + Environment.NewLine + Environment.NewLine + sCaption, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Maps a display name back to the name used when saving, e.g. the display name of Ken
        /// returns Ken; English units map to themselves.
        /// </summary>
        public string GetUkUnitName(string jpName)
        {
            foreach (UnitItem item in ItemList)
            {
                if (item.DispName.Equals(jpName))
                {
                    return item.SaveName;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// The reverse lookup compares save names, so only the exact English spelling, with its
        /// case, finds a match.
        /// </summary>
        public string GetJpUnitName(string ukName)
        {
            foreach (UnitItem item in ItemList)
            {
                if (item.SaveName.Equals(ukName))
                {
                    return item.DispName;
                }
            }
            return string.Empty;
        }
        private class UnitItem
        {
            private string UkName = string.Empty;
            private string JpName = string.Empty;
            private string[] pDecPlaces;

            public string DispName
            {
                get
                {
                    return JpName;
                }
            }
            public string SaveName
            {
                get
                {
                    return UkName;
                }
            }
            public string[] DecPlaces
            {
                get
                {
                    return pDecPlaces;
                }
            }

            /// <summary>
            /// A maximum of N gives the strings 0 through N, so 4 yields five choices; -1 gives the
            /// fixed list 1, 2, 4, 8, 16, 32, 64.
            /// </summary>
            public UnitItem(string newUkName, string newJpName, int newDecPlaces)
            {
                UkName = newUkName;
                if (newJpName == string.Empty)
                {
                    JpName = UkName;
                }
                else
                {
                    JpName = newJpName;
                }
                if (newDecPlaces > -1)
                {
                    pDecPlaces = new string[newDecPlaces + 1];
                    for (int loop = 0; loop < newDecPlaces + 1; loop++)
                    {
                        pDecPlaces[loop] = loop.ToString();
                    }
                }
                else
                {
                    pDecPlaces = new string[] { "1", "2", "4", "8", "16", "32", "64" };
                }
            }
        }
    }
}
