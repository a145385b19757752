/*
 * Exercises the scan started by button_GetInfo through the App harness, with each test running
 * inside App.Run and disposing its App. It reads the grid back as comma-joined column values, one
 * entry per row, and checks the common scale box and the set button afterwards. For the plain
 * drawing, it also checks the window name and axes scale that Cad reports once the scan is over.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Informatix.MGDS;
using Xunit;

namespace BulkWndSave.Tests
{
    public class ScanTests
    {
        [Fact]
        public void GetInfoFillsRowsFromPlainDrawingAndRestoresWindows()
        {
            App.Run(() =>
            {
                using (App app = new App(Drawings.Plain(App.NewFolder())))
                {
                    Assert.Equal(string.Empty, app.Click("button_GetInfo"));
                    // Column indexes follow the header order asserted in StartTests, so column 1
                    // is the window name and columns 2 and 3 are the phase and object counts.
                    Assert.Equal("平面図,詳細図", app.Column(1));
                    Assert.Equal("1/4,1/1", app.Column(2));
                    Assert.Equal("4,10", app.Column(3));
                    Assert.Equal("100 (50),20", app.Column(4));
                    Assert.Equal("100,20", app.Column(5));
                    Assert.Equal("mm (m),尺", app.Column(7));
                    Assert.Equal("2 (3),3", app.Column(9));
                    // The common scale box shows 50, the value in parentheses in the first row's
                    // saved scale, and the same value Cad reports below as the axes scale.
                    Assert.Equal("50", app.Get<TextBox>("textBox_CommonScale").Text);
                    Assert.True(app.Get<Button>("button_SetInfo").Enabled);

                    string current;
                    double scale;
                    // After the scan, the first window is current again with axes scale 50, and
                    // setting the window to 詳細図 is expected to throw.
                    Cad.GetSetWndName(out current);
                    Cad.GetSetAxesScale(out scale);
                    Assert.Equal("平面図", current);
                    Assert.Equal(50, scale);
                    Assert.ThrowsAny<Exception>(() => Cad.SetWndName("詳細図"));
                }
            });
        }

        [Fact]
        public void CheckBoxesAddAssembliesAndPhasesOfEachState()
        {
            App.Run(() =>
            {
                using (App app = new App(Drawings.Plain(App.NewFolder())))
                {
                    string counted = string.Empty;
                    // Boxes are ticked one after another and never cleared, so each scan counts
                    // everything the earlier boxes added.
                    foreach (string box in new[] { "checkBox_IncludeAssembly", "checkBox_IncludeHittable", "checkBox_IncludeVisible", "checkBox_IncludeInvisible" })
                    {
                        app.Get<CheckBox>(box).Checked = true;
                        app.Click("button_GetInfo");
                        counted += app.Cell(0, 2) + "=" + app.Cell(0, 3) + " ";
                    }
                    // Trace of the first row: phases grow 1/4 to 4/4 and objects grow 9, 19, 39,
                    // 79, adding 10, 20, then 40 per box.
                    Assert.Equal("1/4=9 2/4=19 3/4=39 4/4=79 ", counted);
                }
            });
        }

        [Fact]
        public void GetInfoWithoutDrawingShowsError()
        {
            App.Run(() =>
            {
                using (App app = new App(Path.Combine(App.NewFolder(), "none.xml")))
                {
                    // A path to a file that does not exist gives this error text and leaves the
                    // grid with no rows.
                    Assert.Equal("エラー：図面ファイルが開かれていません。", app.Click("button_GetInfo"));
                    Assert.Equal(0, app.Grid.RowCount);
                }
            });
        }

        [Fact]
        public void GetInfoListsWndFilesUnderAliasesOfMultiDatabase()
        {
            App.Run(() =>
            {
                using (App app = new App(Drawings.Multi(App.NewFolder())))
                {
                    Assert.Equal(string.Empty, app.Click("button_GetInfo"));
                    string[] rows = Enumerable.Range(0, app.Grid.RowCount).Select(i => app.Cell(i, 1) + " " + app.Cell(i, 4) + " " + app.Cell(i, 7) + " " + app.Cell(i, 3)).ToArray();
                    // Ordinal sorting makes the check independent of the order in which rows are
                    // listed.
                    Array.Sort(rows, StringComparer.Ordinal);
                    // Names carry the alias in angle brackets, and Path.Combine keeps the
                    // subfolder separator right on each platform.
                    Assert.Equal(new[] { "<A>1.wnd 100 (200) mm (cm) 2", "<A>" + Path.Combine("sub", "2.wnd") + " 50 Imperial 2", "<B>3.wnd 10 間 2" }, rows);
                }
            });
        }
    }
}
