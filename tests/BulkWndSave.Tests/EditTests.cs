/*
 * Cover the grid's editing aids after information is loaded from Drawings.Plain. These are the
 * ratio dropdown in column 5, selecting or clearing all rows, and applying a common scale or unit
 * and decimals to selected rows. The tests also check the validation messages each button shows.
 * Each test creates its own App inside App.Run and reads results back through grid cells and
 * returned message text.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BulkWndSave.Tests
{
    public class EditTests
    {
        [Fact]
        public void RatioCellDropsDownScalesWithRatiosAndWritesPick()
        {
            App.Run(() =>
            {
                using (App app = new App(Drawings.Plain(App.NewFolder())))
                {
                    app.Click("button_GetInfo");
                    app.Grid.CurrentCell = app.Grid.Rows[0].Cells[5];
                    // OnCellClick is protected, so it is invoked by reflection. Setting
                    // CurrentCell alone does not raise a click, and the event arguments (column 5,
                    // row 0) match that cell.
                    typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app.Grid, new object[] { new DataGridViewCellEventArgs(5, 0) });

                    // The cast throws if column 5 uses another editing control.
                    MultiComboBoxEditingControl combo = (MultiComboBoxEditingControl)app.Grid.EditingControl;
                    Assert.True(combo.DroppedDown);
                    string[] items = combo.Items.Cast<object>().Select(item => combo.ComboData.GetDataValue(item, 0) + " " + combo.ComboData.GetDataValue(item, 1)).ToArray();
                    // Layer E has one object at 50 and three at 100, so the shares are 25% and
                    // 75%. They are formatted with P1 in the current culture, the same way the
                    // items are compared.
                    Assert.Equal(new[] { "50 " + 0.25.ToString("P1"), "100 " + 0.75.ToString("P1") }, items);

                    combo.SelectedIndex = 0;
                    // Choosing the first item writes its scale into column 6 of the same row.
                    Assert.Equal("50", app.Cell(0, 6));
                }
            });
        }

        [Fact]
        public void SelectAllAndClearSelection()
        {
            App.Run(() =>
            {
                using (App app = new App(Drawings.Plain(App.NewFolder())))
                {
                    app.Click("button_GetInfo");
                    app.Click("button_SelectAll");
                    // Drawings.Plain defines two windows, so select all gives two rows.
                    Assert.Equal(2, app.Grid.SelectedRows.Count);
                    app.Click("button_ClearSelect");
                    Assert.Empty(app.Grid.SelectedRows);
                }
            });
        }

        [Fact]
        public void SetScalesWritesSelectedRowsAndRefusesBadValues()
        {
            App.Run(() =>
            {
                using (App app = new App(Drawings.Plain(App.NewFolder())))
                {
                    app.Click("button_GetInfo");
                    TextBox scale = app.Get<TextBox>("textBox_CommonScale");
                    scale.Text = "30";
                    // With no row selected the scale is not applied, whatever the text.
                    Assert.Equal("エラー：設定するウィンドウ定義名を選択してください。", app.Click("button_SetScales"));

                    app.Grid.Rows[1].Selected = true;
                    // A successful set shows no message box, so Click returns an empty string.
                    Assert.Equal(string.Empty, app.Click("button_SetScales"));
                    // Only the selected row 1 receives 30; row 0 stays empty.
                    Assert.Equal(",30", app.Column(6));

                    string refused = string.Empty;
                    // These values check, in order: blank input, non-numeric text, zero, a
                    // negative number, and one above 100,000,000.
                    foreach (string bad in new[] { " ", "abc", "0", "-5", "100000001" })
                    {
                        scale.Text = bad;
                        refused += app.Click("button_SetScales") + "\n";
                    }
                    Assert.Equal("エラー：設定する縮尺を入力してください。\nエラー：設定する縮尺に半角の数値を指定してください。\n"
                        + "エラー：設定する縮尺に正の数値を指定してください。\nエラー：設定する縮尺に正の数値を指定してください。\n"
                        + "エラー：設定する縮尺に100,000,000以下の数値を指定してください。\n", refused);
                    // None of the refused values changed the grid.
                    Assert.Equal(",30", app.Column(6));
                }
            });
        }

        [Fact]
        public void UnitListFillsDecimalsAndSetsSelectedRows()
        {
            App.Run(() =>
            {
                using (App app = new App(Drawings.Plain(App.NewFolder())))
                {
                    app.Click("button_GetInfo");
                    ComboBox units = app.Get<ComboBox>("comboBox_CommonUnit");
                    ComboBox decs = app.Get<ComboBox>("comboBox_CommonDec");
                    units.SelectedItem = "Imperial";
                    // The decimals list depends on the chosen unit. Imperial offers powers of two
                    // from 1 to 64, and 尺 offers 0 to 5.
                    Assert.Equal("1,2,4,8,16,32,64", string.Join(",", decs.Items.Cast<string>()));
                    units.SelectedItem = "尺";
                    Assert.Equal("0,1,2,3,4,5", string.Join(",", decs.Items.Cast<string>()));
                    decs.SelectedItem = "4";
                    Assert.Equal("エラー：設定するウィンドウ定義名を選択してください。", app.Click("button_SetUnitsAndDecs"));

                    app.Grid.Rows[0].Selected = true;
                    app.Click("button_SetUnitsAndDecs");
                    // Only the selected row 0 gets 尺 and 4; row 1 stays empty.
                    Assert.Equal("尺,", app.Column(8));
                    Assert.Equal("4,", app.Column(10));
                }
            });
        }
    }
}
