/*
 * Describes the columns of a multi-column combo box as three parallel arrays of width, padding and
 * property name, all kept at DataCount length. Cell text is read by reflection from a public
 * instance property on the item, named either by a configured column or directly by the caller,
 * and returned as its ToString text.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace BulkWndSave
{
    public class MultiComboData
    {
        private int pDataCount = 0;
        private int[] pDataWidth = new int[0];
        private Padding[] pDataPad = new Padding[0];
        private string[] pDataName = new string[0];
        public MultiComboData(int newDataCount)
        {
            DataCount = newDataCount;   //プロパティでセットすることでLengthを合わせる
        }
        /// <summary>
        /// Reads the property named for the given column; a missing property yields a null
        /// PropertyInfo, and a null property value also throws on ToString.
        /// </summary>
        public string GetDataValue(object o, int tarIndex)
        {
            PropertyInfo prop = o.GetType().GetProperty(DataName[tarIndex], BindingFlags.Instance | BindingFlags.Public);
            return prop.GetValue(o, null).ToString();
        }
        public string GetDataValue(object o, string tarName)
        {
            PropertyInfo prop = o.GetType().GetProperty(tarName, BindingFlags.Instance | BindingFlags.Public);
            return prop.GetValue(o, null).ToString();
        }

        public int DataCount
        {
            get
            {
                return pDataCount;
            }
            set
            {
                // Arrays are resized only on a real change; Array.Resize keeps existing entries
                // and fills new ones with 0, empty padding and null names.
                if (pDataCount != value)
                {
                    pDataCount = value;
                    Array.Resize(ref pDataWidth, value);
                    Array.Resize(ref pDataPad, value);
                    Array.Resize(ref pDataName, value);
                }
            }
        }
        /// <summary>
        /// The live arrays are returned, not copies, so callers set widths, padding and names by
        /// writing into them, as the editing control does.
        /// </summary>
        public int[] DataWidth
        {
            get
            {
                return pDataWidth;
            }
        }
        public Padding[] DataPad
        {
            get
            {
                return pDataPad;
            }
        }
        public string[] DataName
        {
            get
            {
                return pDataName;
            }
        }
    }
}
