/*
 * Runs every test's UI work on one background STA thread fed by a blocking queue. Run posts an
 * action to that thread, blocks until it finishes, and rethrows any exception on the caller.
 * Creating an App sets MICROGDS_DRAWING, which Cad and Drawing.Load read to find the open drawing,
 * then shows FormMain. A 50 ms WinForms timer, ticking inside each message box's modal loop,
 * records the box's text and closes it. Click gathers the texts shown during one button press, so
 * tests can compare them as a single string.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BulkWndSave.Tests
{
    /// <summary>
    /// FormMain を起動し、ボタン操作・グリッド読み取り・メッセージボックスへの応答を行うテスト用ヘルパー
    /// </summary>
    internal sealed class App : IDisposable
    {
        /// <summary>
        /// The queue is never marked complete, so the consuming thread lives for the whole test
        /// process.
        /// </summary>
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        /// <summary>表示されたメッセージ</summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>はい/いいえの問い合わせへの応答</summary>
        public DialogResult Answer = DialogResult.Yes;

        public readonly FormMain Form;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        static App()
        {
            //多重起動禁止の Mutex を持つスレッドで全フォームを動かす
            Thread thread = new Thread(() =>
            {
                foreach (Action action in queue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            // WinForms controls must be created on a single-threaded apartment thread.
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread it cannot keep the test process alive after the tests end.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// UI スレッドで実行する
        /// </summary>
        public static void Run(Action action)
        {
            // The closure writes the action's exception here and sets the event in finally, so the
            // caller is released whether or not the action throws. Run must not be called from
            // inside a queued action, because the single consumer would then wait on itself.
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
            {
                // Capture and Throw rethrow with the original stack trace, so an xunit assertion
                // failure points at the test line rather than at this method.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// 一時フォルダにファイルを書き、そのパスを返す
        /// </summary>
        public static string Write(string folder, string name, string text)
        {
            // The name may include subfolders, such as "a/sub/2.wnd", and CreateDirectory makes
            // them first. An existing file is overwritten.
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call yields a new, empty
            // folder. The folder is not deleted afterwards.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bws-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// 図面を MicroGDS で開いた状態で FormMain を起動する（null：MicroGDS 未起動）
        /// </summary>
        public App(string drawing)
        {
            // Passing null removes the variable, so Cad.GetSessionCount returns 0 and the form
            // sees no MicroGDS session.
            Environment.SetEnvironmentVariable("MICROGDS_DRAWING", drawing);
            // The timer starts before FormMain is constructed, so a message box shown while the
            // form is created or shown is also answered.
            this.timer.Tick += delegate { this.AnswerMessageBox(); };
            this.timer.Start();
            this.Form = new FormMain();
            this.Form.Show();
            Application.DoEvents();
        }

        private void AnswerMessageBox()
        {
            // Each tick answers at most one box. A second box shown later is handled on a
            // following tick.
            foreach (Form f in Application.OpenForms)
            {
                if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                {
                    // The box's text and buttons are read from non-public fields by reflection.
                    // This throws if the form type lacks those fields.
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    this.Messages.Add((string)f.GetType().GetField("msgbox_text", flags).GetValue(f));
                    bool question = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", flags).GetValue(f) == MessageBoxButtons.YesNo;
                    // Setting DialogResult on a modal form closes it and ends its Show call with
                    // that value. Yes/No questions get Answer, and every other box gets OK.
                    f.DialogResult = question ? this.Answer : DialogResult.OK;
                    return;
                }
            }
        }

        public T Get<T>(string name) where T : Control
        {
            // Searching all children finds controls nested in panels. If no control has the name,
            // indexing [0] throws, and a control of another type fails the cast.
            return (T)this.Form.Controls.Find(name, true)[0];
        }

        public DataGridView Grid
        {
            get { return this.Get<DataGridView>("dataGridView_Scale"); }
        }

        /// <summary>
        /// ボタンをクリックし、その間に表示されたメッセージを返す
        /// </summary>
        public string Click(string button)
        {
            // Messages is cleared first, so only boxes shown during this click are returned.
            // PerformClick runs the handler synchronously. For example, a confirmation followed by
            // a result gives "question|result", and no box gives an empty string.
            this.Messages.Clear();
            this.Get<Button>(button).PerformClick();
            Application.DoEvents();
            return string.Join("|", this.Messages);
        }

        public string Cell(int row, int column)
        {
            object value = this.Grid.Rows[row].Cells[column].Value;
            // An empty cell gives null, which string.Join writes as nothing. For example, Column
            // returns ",30" when row 0 is empty and row 1 holds "30".
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// 列を行順に読む
        /// </summary>
        public string Column(int column)
        {
            List<string> values = new List<string>();
            for (int i = 0; i < this.Grid.RowCount; i++)
            {
                values.Add(this.Cell(i, column));
            }
            return string.Join(",", values);
        }

        public void Dispose()
        {
            // A test may already have closed the form, so Close runs only if the form is still
            // alive. DoEvents then lets the close messages run.
            if (!this.Form.IsDisposed)
            {
                this.Form.Close();
            }
            this.timer.Dispose();
            Application.DoEvents();
        }
    }
}
