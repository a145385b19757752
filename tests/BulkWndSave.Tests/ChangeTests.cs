/*
 * Drive the form's change button end to end. Tests edit scale, unit and decimals in grid columns
 * 6, 8 and 10 of a loaded drawing, then check the confirmation text and the file written
 * afterwards. Each test works in a fresh temporary folder inside App.Run. Refused or declined
 * changes must leave the drawing file byte for byte unchanged.
 */
using System.IO;
using System.Linq;
using Informatix.MGDS;
using Xunit;

namespace BulkWndSave.Tests
{
    public class ChangeTests
    {
        [Fact]
        public void ChangeSavesNewAxesIntoChosenDefinitionsOnly()
        {
            App.Run(() =>
            {
                string drawing = Drawings.Plain(App.NewFolder());
                using (App app = new App(drawing))
                {
                    app.Click("button_GetInfo");
                    // Row 1 is the second window, 詳細図, saved as 20/Shaku/3. Only this row is
                    // edited, so the confirmation counts one definition.
                    app.Grid.Rows[1].Cells[6].Value = "40";
                    app.Grid.Rows[1].Cells[8].Value = "m";
                    app.Grid.Rows[1].Cells[10].Value = "5";
                    Assert.Equal("1個のウィンドウ定義を変更しますか？|ウィンドウ定義を変更しました。表示を更新する場合は「情報を取得」をクリックしてください。", app.Click("button_SetInfo"));
                    app.Click("button_GetInfo");
                    // Column 4 of row 0 shows the saved scale 100 with the open view's current
                    // scale 50 in brackets, from the view element in Drawings.Plain.
                    Assert.Equal("100 (50),40", app.Column(4));
                    Assert.Equal("mm,m", app.Column(7));
                    Assert.Equal("2,5", app.Column(9));
                }
                string saved = File.ReadAllText(drawing);
                // Axes.Write sets attributes that already exist, so their order stays scale, unit,
                // dec and an exact substring match works. 平面図 keeps 100/mm/2 even though its open
                // view has other axes.
                Assert.Contains("<window name=\"詳細図\" scale=\"40\" unit=\"m\" dec=\"5\">", saved);
                Assert.Contains("<window name=\"平面図\" scale=\"100\" unit=\"mm\" dec=\"2\">", saved);
            });
        }

        [Fact]
        public void ChangeOnMultiDatabaseWritesWndFile()
        {
            App.Run(() =>
            {
                string folder = App.NewFolder();
                using (App app = new App(Drawings.Multi(folder)))
                {
                    app.Click("button_GetInfo");
                    // The row is found by the column 1 text "<B>3.wnd", the window file prefixed
                    // by its alias. Only the scale is edited.
                    int row = app.Column(1).Split(',').ToList().IndexOf("<B>3.wnd");
                    app.Grid.Rows[row].Cells[6].Value = "25";
                    app.Click("button_SetInfo");
                }
                // For an @Multi database the change goes into the .wnd file under alias folder b.
                // The unit Ken and decimals 4 are kept.
                Assert.Contains("scale=\"25\" unit=\"Ken\" dec=\"4\"", File.ReadAllText(Path.Combine(folder, "b", "3.wnd")));
            });
        }

        [Fact]
        public void ChangeRefusesBadRowsNoAnswerAndAnotherDrawing()
        {
            App.Run(() =>
            {
                string drawing = Drawings.Plain(App.NewFolder());
                string before = File.ReadAllText(drawing);
                using (App app = new App(drawing))
                {
                    app.Click("button_GetInfo");
                    // Getting info and then changing nothing is reported, and nothing is written.
                    Assert.Equal("変更箇所がありません。", app.Click("button_SetInfo"));

                    app.Grid.Rows[1].Cells[6].Value = "0";
                    // Row index 1 is reported as "2行目", counting rows from one.
                    Assert.Equal("エラー：2行目の縮尺に正の数値を指定してください。", app.Click("button_SetInfo"));
                    // Clearing the scale cell is treated as no change for that field, so the next
                    // check reaches the unit.
                    app.Grid.Rows[1].Cells[6].Value = string.Empty;
                    app.Grid.Rows[1].Cells[8].Value = "ft";
                    Assert.Equal("エラー：2行目に誤った単位が入力されています。", app.Click("button_SetInfo"));
                    app.Grid.Rows[1].Cells[8].Value = "mm";
                    app.Grid.Rows[1].Cells[10].Value = "4";
                    // StartsWith is used because this error text continues after the fixed part.
                    Assert.StartsWith("エラー：2行目に誤った小数位が入力されています。", app.Click("button_SetInfo"));

                    app.Grid.Rows[1].Cells[10].Value = "1";
                    // When the confirmation is answered No, only the question appears and the file
                    // is untouched.
                    app.Answer = System.Windows.Forms.DialogResult.No;
                    Assert.Equal("1個のウィンドウ定義を変更しますか？", app.Click("button_SetInfo"));
                    Assert.Equal(before, File.ReadAllText(drawing));

                    app.Answer = System.Windows.Forms.DialogResult.Yes;
                    // Pointing the variable at a new database and calling GetSessionIDs reloads
                    // Cad's drawing. The form therefore sees a different file from the one it
                    // read, and must refuse after the Yes answer.
                    System.Environment.SetEnvironmentVariable("MICROGDS_DRAWING", Drawings.Multi(App.NewFolder()));
                    Cad.GetSessionIDs(new int[1], 1);
                    Assert.Equal("1個のウィンドウ定義を変更しますか？|エラー：情報を取得した図面ファイルと異なります。", app.Click("button_SetInfo"));
                }
                Assert.Equal(before, File.ReadAllText(drawing));
            });
        }
    }
}
