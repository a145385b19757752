/*
 * Grid combo-box editor that paints each item itself, laying out several property values of the
 * item side by side in the drop-down. A MultiComboData instance names the properties to read and
 * gives each column a width and padding; values are fetched by reflection for every draw. The
 * closed box shows a single value, taken from DisplayMember when one is set and otherwise from the
 * first configured column. Items with no column setup fall back to ToString.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BulkWndSave
{
    public class MultiComboBoxEditingControl : DataGridViewComboBoxEditingControl
    {
        public MultiComboBoxEditingControl() : base()
        {
            // Owner drawing makes the control call OnDrawItem for each item, and DropDownList
            // keeps the user from typing free text.
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Two columns are configured: items must expose public properties named Scale and
            // Ratio, as ScalePack does, drawn 60 and 40 pixels wide; padding stays at zero on
            // every side.
            MultiComboData curData = new MultiComboData(2);
            curData.DataWidth[0] = 60;
            curData.DataWidth[1] = 40;
            curData.DataName[0] = "Scale";
            curData.DataName[1] = "Ratio";

            ComboData = curData;
        }
        private MultiComboData pComboData;
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(typeof(MultiComboData), null)]
        public MultiComboData ComboData
        {
            get
            {
                return pComboData;
            }
            set
            {
                pComboData = value;
            }
        }
        /// <summary>
        /// Returns a new brush on each call, so the caller owns it and must dispose it, as every
        /// call site here does with using.
        /// </summary>
        private SolidBrush CreateForeBrush(DrawItemEventArgs e)
        {
            SolidBrush foreBr;
            if (this.Enabled)
            {
                foreBr = new SolidBrush(e.ForeColor);
            }
            else
            {
                //使用不可なら、灰色で描く
                foreBr = new SolidBrush(SystemColors.GrayText);
            }
            return foreBr;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // A negative index means there is no item to draw, for example when nothing is
            // selected, so nothing is painted.
            if (e.Index < 0)
            {
                // アイテム意外の描画を行う場合はここで
                return;
            }
            // The background is only filled while enabled; a disabled control keeps whatever
            // background the system has already drawn.
            if (this.Enabled)
            {
                using (SolidBrush backBr = new SolidBrush(e.BackColor))
                {
                    e.Graphics.FillRectangle(backBr, e.Bounds);
                }
            }

            // 対象のアイテムを取得
            object item = this.Items[e.Index];
            if (item == null)
            {
                // アイテム以外の描画を行う場合はここで
                return;
            }
            using(StringFormat sf = new StringFormat {LineAlignment = StringAlignment.Center})
            {
                // The ComboBoxEdit flag marks drawing of the closed box's own text, which shows
                // one value instead of all columns.
                if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
                {
                    //編集中、選択行
                    using (SolidBrush foreBr = CreateForeBrush(e))
                    {
                        if (ComboData != null)
                        {
                            // With no DisplayMember, the first configured column, Scale here,
                            // supplies the text; otherwise the property named by DisplayMember is
                            // read.
                            if (this.DisplayMember.Equals(string.Empty))
                            {
                                e.Graphics.DrawString(ComboData.GetDataValue(item, 0), e.Font, foreBr, e.Bounds, sf);
                            }
                            else
                            {
                                e.Graphics.DrawString(ComboData.GetDataValue(item, this.DisplayMember), e.Font, foreBr, e.Bounds, sf);
                            }
                        }
                        else
                        {
                            e.Graphics.DrawString(item.ToString(), e.Font, foreBr, e.Bounds, sf);
                        }
                    }
                }
                else
                {
                    //ドロップダウン中の通常の描画
                    if (ComboData != null)
                    {
                        // Columns are placed left to right from the item's X: with widths 60 and
                        // 40 and X at 0, Scale fills 0 to 59, a separator is drawn at x 59, and
                        // Ratio fills 60 to 99.
                        Rectangle baseBounds = e.Bounds;
                        int x = baseBounds.X;
                        for (int loop = 0; loop < ComboData.DataCount; loop++)
                        {
                            Rectangle DataBounds = new Rectangle(x, e.Bounds.Y, ComboData.DataWidth[loop], e.Bounds.Height);
                            Padding DataPad = ComboData.DataPad[loop];
                            // Padding shrinks the text area inside each column; the column's full
                            // width still decides where the next column starts.
                            Rectangle PadBounds = new Rectangle(DataBounds.X + DataPad.Left, DataBounds.Y + DataPad.Top, DataBounds.Width - DataPad.Left - DataPad.Right, DataBounds.Height - DataPad.Top - DataPad.Bottom);
                            using (SolidBrush foreBr = CreateForeBrush(e))
                            {
                                e.Graphics.DrawString(ComboData.GetDataValue(item, loop), e.Font, foreBr, PadBounds, sf);
                            }

                            // No separator follows the last column, so a line only ever divides
                            // two values.
                            if (loop < ComboData.DataCount-1)
                            {
                                int PosX = x + ComboData.DataWidth[loop] - 1;

                                //区切線の描画
                                e.Graphics.DrawLine(Pens.WhiteSmoke, PosX, e.Bounds.Y, PosX, e.Bounds.Bottom);
                            }
                            x += ComboData.DataWidth[loop];
                        }
                    }
                    else
                    {
                        using (SolidBrush foreBr = CreateForeBrush(e))
                        {
                            e.Graphics.DrawString(item.ToString(), e.Font, foreBr, e.Bounds, sf);
                        }
                    }
                }
            }
            e.DrawFocusRectangle();
            // The base call raises the DrawItem event after the custom painting, so any handler
            // draws on top of it.
            base.OnDrawItem(e);
        }
    }
}
