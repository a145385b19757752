/*
 * Connects this process to a running MicroGDS session and keeps that connection in static state.
 * Initialize takes the first session ID. Attach then finds the window whose owning process ID
 * equals that ID and whose title starts with MicroGDS, and joins this thread's input to that
 * window's thread. The window handle and thread ID saved by Attach are what Detach, the window
 * update lock and SetActiveMicroGDSWindow use later, so these only act on MicroGDS after a
 * successful Attach. Win32API wraps the user32 and kernel32 calls, and its enumeration callback
 * hands its result back through static fields.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Informatix.MgFuncs
{
    // ----------------------------------------------
    // MicroGDS Session 定義/制御クラス
    // ----------------------------------------------
    /// <summary>
    /// MicroGDS Session 定義/制御クラス
    /// </summary>
    public sealed class MgSession
    {
        #region Fields, Consts
        /// <summary>
        /// シングルトンインスタンス定義
        /// </summary>
        private static readonly MgSession _instance = new MgSession();
        /// <summary>
        /// MicroGDS セッションID
        /// </summary>
        private static int mg_sessionId = 0;
        /// <summary>
        /// MicroGDS ウィンドウハンドル
        /// </summary>
        private static IntPtr mg_WindowHandle = IntPtr.Zero;
        /// <summary>
        /// MicroGDS スレッドID
        /// </summary>
        private static int mg_ThreadId = 0;
        /// <summary>
        /// MicroGDS コンバセーション定義
        /// </summary>
        private static Informatix.MGDS.Conversation mg_cv
            = new Informatix.MGDS.Conversation();

        /// <summary>
        /// 準備完了フラグ
        /// </summary>
        private static bool mg_IsReady = false;
        /// <summary>
        /// Attach状態フラグ
        /// </summary>
        private static bool mg_IsAttach = false;

        /// <summary>
        /// MicroGDS Timeout(ms)
        /// </summary>
        private const int mg_timeout = 10000;
        #endregion


        #region Constructor & Destructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private MgSession() { }
        #endregion


        #region Properties - Fields
        /// <summary>
        /// シングルトンインスタンスの取得
        /// </summary>
        public static MgSession Instance
        {
            get { return _instance; }
        }
        /// <summary>
        /// セッションIDの取得
        /// </summary>
        public static int SessionID
        {
            get { return mg_sessionId; }
        }
        /// <summary>
        /// 準備完了フラグの取得・設定
        /// </summary>
        public static bool IsReady
        {
            get { return mg_IsReady; }
            // Initialize and Shutdown also change this flag; setting it directly neither attaches
            // nor detaches.
            set { mg_IsReady = value; }
        }
        #endregion


        #region MicroGDS Interface - Static Methods
        /// <summary>
        /// セッション数取得 
        /// </summary>
        /// <returns>0以上数値：セッション数, -1:異常</returns>
        public static int GetSessionCount()
        {
            return Informatix.MGDS.Cad.GetSessionCount();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public static void Initialize()
        {
            // Cleared first, so a failed call leaves the session marked as not ready.
            mg_IsReady = false;

            // 起動中のMGセッションID取得
            int cnt;
            cnt = GetSessionCount();
            // The check cnt < 1 covers both no session and the -1 error result.
            if (cnt < 1)
            {
                throw new Exception("MicroGDSが起動されていません。");
            }

            // The one-slot buffer takes only the first session ID, however many sessions are
            // running.
            int[] id = new int[1];
            cnt = Informatix.MGDS.Cad.GetSessionIDs(id, 1);
            if (cnt == 0)
            {
                throw new Exception("初期化可能なMicroGDSがありません。");
            }
            mg_sessionId = id[0];

            bool ret = Attach();
            if (!ret)
            {
                // The session ID is reset so that no ID remains stored from an attach that failed.
                mg_sessionId = 0;
                throw new Exception("MicroGDSのスレッドとアタッチできません。");
            }

            // 準備完了
            mg_IsReady = true;
        }

        /// <summary>
        /// シャットダウン
        /// </summary>
        public static void Shutdown()
        {
            // Detach returns at once when not attached, so Shutdown can run more than once.
            Detach();
            mg_IsReady = false;
        }

        /// <summary>
        /// MicroGDSのウィンドウをアクティブにする
        /// </summary>
        /// <returns></returns>
        public static bool SetActiveMicroGDSWindow()
        {
            // Before a successful Attach the handle is zero, which IsWindow rejects, so this
            // returns false.
            bool ret = Win32API.ActiveMgWindow(mg_WindowHandle);
            return ret;
        }
        #endregion


        #region MicroGDS コンバセーション

        //===============================================================
        // Start
        //===============================================================
        /// <summary>
        /// コンバセーション開始処理
        /// </summary>
        public static void ConvStart()
        {
            if(!mg_cv.Started)
            {
                // Starts at most once, with the stored session ID and the 10000 ms timeout. Before
                // Initialize runs, the ID is 0.
                mg_cv.Start(mg_sessionId, mg_timeout);
            }
        }

        //===============================================================
        // Stop
        //===============================================================
        /// <summary>
        /// コンバセーション終了処理
        /// </summary>
        public static void ConvStop()
        {
            if(mg_cv.Started)
            {
                mg_cv.Stop();
            }
        }
        #endregion


        #region MicroGDS アタッチ/デタッチ
        //===============================================================
        // Attach
        //===============================================================
        /// <summary>
        /// アタッチ処理
        /// </summary>
        /// <returns></returns>
        public static bool Attach()
        {
            bool ret = AttachToMicroGDS(mg_sessionId);
            return ret;
        }

        //===============================================================
        // Detach
        //===============================================================
        /// <summary>
        /// デタッチ処理
        /// </summary>
        /// <returns></returns>
        public static bool Detach()
        {
            bool ret = DetachToMicroGDS();
            return ret;
        }

        //===============================================================
        // Attach to MicroGDS
        //===============================================================
        /// <summary>
        /// MicroGDSのプロセスへアタッチ
        /// </summary>
        /// <param name="mgSessionID"></param>
        /// <returns></returns>
        private static bool AttachToMicroGDS(int mgSessionID)
        {
            // A second Attach returns true without calling Win32 again, so repeated Attach calls
            // stay balanced with one Detach.
            if(mg_IsAttach)
            {
                return true;
            }

            IntPtr mg_window;
            mg_window = IntPtr.Zero;
            int mg_thread = 0;

            // プロセス(MicroGDS)の情報を取得
            bool ret;
            // This fails when no window of the session has a title starting with MicroGDS, and the
            // saved state is left unchanged.
            ret = Win32API.GetMgProcessInfo(out mg_window, out mg_thread, mgSessionID);
            if (!ret)
            {
                return false;
            }

            // プロセスをアタッチ
            ret = Win32API.AttachMgProcess(mg_thread);
            if (!ret)
            {
                return false;
            }

            // The state is stored only after both the lookup and the attach have succeeded.
            mg_WindowHandle = mg_window;
            mg_ThreadId = mg_thread;
            mg_IsAttach = true;

            return true;
        }

        //===============================================================
        // Detach to MicroGDS
        //===============================================================
        /// <summary>
        /// MicroGDSのプロセスへデタッチ
        /// </summary>
        /// <returns></returns>
        private static bool DetachToMicroGDS()
        {
            if (!mg_IsAttach)
            {
                return true;
            }
            // A missing handle or thread ID counts as nothing to detach.
            if (mg_WindowHandle == IntPtr.Zero || mg_ThreadId == 0)
            {
                //記録されていなければ何もせずに返却
                return true;
            }
            // If the MicroGDS window has closed, AttachThreadInput is not called and only the
            // saved state is cleared.
            if (!Win32API.IsExistMgWindow(mg_WindowHandle))
            {
                //ウィンドウが開かれていなければ記録のみ解除して処理中止
                mg_WindowHandle = IntPtr.Zero;
                mg_ThreadId = 0;
                mg_IsAttach = false;
                return true;
            }

            // The state is cleared even when the detach fails, so the next Attach starts fresh,
            // while the return value still reports the failure.
            bool ret = Win32API.DetachMgProcess(mg_ThreadId);
            mg_WindowHandle = IntPtr.Zero;
            mg_ThreadId = 0;
            mg_IsAttach = false;

            return ret;
        }
        #endregion


        #region MicroGDS ウィンドウロック

        //===============================================================
        // Lock WindowUpdate
        //===============================================================
        /// <summary>
        /// MicroGDSのウィンドウ更新ロック
        /// </summary>
        /// <returns></returns>
        public static bool LockWindowUpdate()
        {
            // Uses the handle saved by Attach. Win32 LockWindowUpdate locks one window at a time,
            // and a zero handle unlocks whichever window is locked.
            return Win32API.LockWindow(mg_WindowHandle);
        }

        //===============================================================
        // Unlock WindowUpdate
        //===============================================================
        /// <summary>
        /// MicroGDSのウィンドウ更新アンロック
        /// </summary>
        /// <returns></returns>
        public static bool UnLockWindowUpdate()
        {
            return Win32API.LockWindow(IntPtr.Zero);
        }
        #endregion
    }

    //-----
    internal class Win32API
    {
        #region User32.dll定義
        // Win32 user32.dll の 定義
        [DllImport("user32.dll")]
        private static extern int EnumWindows(EnumWindowsProc x, int y);
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, ref int lpdwProcessId);
        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);
        [DllImport("user32.dll")]
        private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
        [DllImport("user32.dll")]
        private static extern int AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);
        [DllImport("user32.dll")]
        private static extern int IsWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool LockWindowUpdate(IntPtr hWnd);
        #endregion

        #region Fields
        /// <summary>
        /// Signature for the EnumWindows callback; its bool result tells Windows whether to keep
        /// enumerating.
        /// </summary>
        private delegate bool EnumWindowsProc(IntPtr hWnd, int lParam);    //必須
        /// <summary>
        /// The callback fills these, because it cannot return a handle or thread ID to
        /// GetMgProcessInfo directly.
        /// </summary>
        private static IntPtr s_gdsWindowHandle = IntPtr.Zero;    //必須
        private static int s_gdsThreadId = 0;                //必須
        #endregion


        // 情報 ----------------------------------------
        #region - GetMgProcessInfo
        // プロセスIDを使ってウィンドウハンドルとスレッドIDを取得する．
        public static bool GetMgProcessInfo(out IntPtr mgHWnd, out int mgTId, int mgSessionID)
        {
            // 指定のプロセスIDからウィンドウを操作する
            s_gdsWindowHandle = IntPtr.Zero;
            // Reset before enumerating, so a result from an earlier call is not taken for a new
            // match.
            s_gdsThreadId = 0;
            EnumWindowsProc proc = new EnumWindowsProc(GetWindows);
            // The session ID goes in as lParam, and the callback compares it with each window's
            // process ID. The local delegate keeps the callback alive for this synchronous call.
            EnumWindows(proc, mgSessionID);

            if (s_gdsWindowHandle == IntPtr.Zero) {
                mgHWnd = IntPtr.Zero;
                mgTId = 0;
                return false;
            }
            // Both the handle and the thread ID are required; a window whose thread ID came back
            // as 0 counts as not found.
            if (s_gdsThreadId == 0)
            {
                mgHWnd = IntPtr.Zero;
                mgTId = 0;
                return false;
            }

            mgHWnd = s_gdsWindowHandle;
            mgTId = s_gdsThreadId;

            return true;
        }
		#endregion

        // アタッチ/デタッチ ----------------------------
        #region - AttachMgProcess
        public static bool AttachMgProcess(int mgTId)
        {
            // AttachThreadInput returns 0 on failure, which maps to false here.
            int curThreadId = GetCurrentThreadId();
            int ret = AttachThreadInput(curThreadId, mgTId, true);
            if (ret == 0)
            {
                return false;
            }
            return true;
        }
		#endregion		

        #region - IsExistMgWindow
        public static bool IsExistMgWindow(IntPtr mgHWnd)
        {
            int ret = IsWindow(mgHWnd);
            if (ret == 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region - DetachMgProcess
        public static bool DetachMgProcess(int mgTId)
        {
            int curThreadId = GetCurrentThreadId();
            // The same call with false undoes the join made by AttachMgProcess.
            int ret = AttachThreadInput(curThreadId, mgTId, false);
            if (ret == 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region - ActiveMgWindow
        public static bool ActiveMgWindow(IntPtr mgHWnd)
        {
            int ret;

            ret = IsWindow(mgHWnd);
            if (ret == 0)
            {
                return false;
            }

            // SetForegroundWindow returns 0 when Windows does not bring the window forward, which
            // is reported as false.
            ret = SetForegroundWindow(mgHWnd);
            if (ret == 0)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region - LockWindow
        public static bool LockWindow(IntPtr mgHWnd)
        {
            return LockWindowUpdate(mgHWnd);
        }
        #endregion

        // ウィンドウ列挙コールバック ---------------------
        #region - GetWindows
        // ウィンドウ列挙コールバック
        // タイトルが「MicroGDS」で始まるウィンドウを探す
        private static bool GetWindows(IntPtr hWnd, int lParam)
        {
            int ret = -1;
            int pId = 0;
            int tId = 0;
            System.Text.StringBuilder windowName = null;
            System.Text.StringBuilder className = null;

            // スレッドIDとプロセスIDを取得
            tId = GetWindowThreadProcessId(
                hWnd,
                ref pId);

            // プロセスIDが一致するか
            if (pId.Equals(lParam))
            {

                // ウィンドウタイトルを取得
                windowName = new System.Text.StringBuilder(256);
                // Windows without a title, or whose class name cannot be read, are skipped. Both
                // are read into 256-character buffers.
                ret = GetWindowText(hWnd, windowName, 256);
                if (ret != 0)
                {
                    // クラス名称を取得
                    className = new System.Text.StringBuilder(256);
                    ret = GetClassName(hWnd, className, 256);
                    if (ret != 0)
                    {
                        // 条件に合致したプロセス取得
                        string wnd = windowName.ToString();
                        // The first window in enumeration order that matches is the one kept.
                        if (wnd.StartsWith("MicroGDS"))
                        {
                            s_gdsWindowHandle = hWnd;
                            s_gdsThreadId = tId;

                            // Returning false stops EnumWindows once a match has been stored.
                            return false;
                        }
                    }
                }

            }
            // 見つかるまで列挙を続ける
            return true;
        }
		#endregion
    }
}
