/*
 * Covers the form's start and close through the App harness: the grid headers, the unit and
 * decimal lists, and the disabled set button. It also covers the error shown when no drawing path
 * is given and the MgSession state after the App is disposed. Bounds set in one run must come back
 * in the next run. The last tests cover attaching to a new MicroGDS window after a restart and the
 * layout-reset menu item.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Informatix.MgFuncs;
using Xunit;

namespace BulkWndSave.Tests
{
    public class StartTests
    {
        /// <summary>
        /// A minimal drawing with one layer and one window, holding a single editable phase, at
        /// scale 1 in mm with 0 decimals.
        /// </summary>
        private const string Plain = "<drawing system=\"CAD\"><layer link=\"1\" name=\"L\"/><window name=\"W\" scale=\"1\" unit=\"mm\" dec=\"0\"><phase name=\"L\" layer=\"1\" state=\"EDITABLE\"/></window></drawing>";

        [Fact]
        public void StartShowsColumnsUnitListAndDisabledChange()
        {
            App.Run(() =>
            {
                using (App app = new App(App.Write(App.NewFolder(), "a.xml", Plain)))
                {
                    string[] names = new string[app.Grid.ColumnCount];
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = app.Grid.Columns[i].Name;
                    }
                    Assert.Equal("フルウィンドウ定義名,ウィンドウ定義名,フェーズ数,オブジェクト数,保存済み縮尺,縮尺出現率,変更後の縮尺,保存済み単位,変更後の単位,保存済み小数位,変更後の小数位", string.Join(",", names));
                    // The full window name column is kept but hidden.
                    Assert.False(app.Grid.Columns[0].Visible);
                    ComboBox units = app.Get<ComboBox>("comboBox_CommonUnit");
                    // There are 14 units, with mm preselected and 海里 last, matching UnitPack's
                    // display list.
                    Assert.Equal(14, units.Items.Count);
                    Assert.Equal("mm", units.Text);
                    Assert.Equal("海里", units.Items[13]);
                    // These decimal choices are those UnitPack gives for mm, the selected unit.
                    Assert.Equal(new object[] { "0", "1", "2", "3" }, app.Get<ComboBox>("comboBox_CommonDec").Items.Cast<object>().ToArray());
                    Assert.False(app.Get<Button>("button_SetInfo").Enabled);
                }
            });
        }

        [Fact]
        public void StartWithoutMicroGDSShowsErrorAndCloses()
        {
            App.Run(() =>
            {
                // A null drawing path stands for MicroGDS not running; exactly one message is
                // expected, and the form must be hidden.
                using (App app = new App(null))
                {
                    Assert.Equal(new[] { "MicroGDSが起動されていません。" }, app.Messages);
                    Assert.False(app.Form.Visible);
                }
            });
        }

        [Fact]
        public void CloseEndsSessionAndRecordsBoundsForNextStart()
        {
            App.Run(() =>
            {
                string drawing = App.Write(App.NewFolder(), "a.xml", Plain);
                using (App app = new App(drawing))
                {
                    Assert.True(MgSession.IsReady);
                    Assert.True(MgSession.SetActiveMicroGDSWindow());
                    app.Form.Bounds = new Rectangle(40, 30, 800, 500);
                }
                // Disposing the App at the end of the using block must end the session.
                Assert.False(MgSession.IsReady);
                // A second start with the same drawing must reopen at the bounds set before the
                // first App was disposed.
                using (App app = new App(drawing))
                {
                    Assert.Equal(new Rectangle(40, 30, 800, 500), app.Form.Bounds);
                }
            });
        }

        [Fact]
        public void StartAfterMicroGDSRestartAttachesToItsNewWindow()
        {
            App.Run(() =>
            {
                // Both drawings are written to the same folder.
                string folder = App.NewFolder();
                using (App app = new App(App.Write(folder, "a.xml", Plain)))
                {
                    //ツールより先に MicroGDS が終了する
                    Environment.SetEnvironmentVariable("MICROGDS_DRAWING", null);
                }
                using (App app = new App(App.Write(folder, "b.xml", Plain)))
                {
                    // The second App must attach to the window opened for b.xml.
                    Assert.True(MgSession.SetActiveMicroGDSWindow());
                }
            });
        }

        [Fact]
        public void LayoutResetMenuPutsWindowAtOrigin()
        {
            App.Run(() =>
            {
                using (App app = new App(App.Write(App.NewFolder(), "a.xml", Plain)))
                {
                    app.Form.Bounds = new Rectangle(50, 60, 900, 600);
                    app.Form.ContextMenuStrip.Items[0].PerformClick();
                    // The reset moves the form to 0,0 and also sets a fixed size of 736 by 449,
                    // replacing the 900 by 600 set above.
                    Assert.Equal(new Rectangle(0, 0, 736, 449), app.Form.Bounds);
                }
            });
        }
    }
}
