/*
 * Collects, for each window file, its saved and current axes scale and units, the phases that
 * count as targets, and how often each object scale occurs on their layers, then writes one grid
 * row per window; it can also write new scales and units back into a list of window files. WndInfo
 * drives the scan. It saves the current window and common scale, lists window files (alias folders
 * in multi mode, open windows otherwise), switches to or opens each one, and builds a cWndPack
 * that reads scale and units, lists phases and asks the shared LayerInfo to scan the layers of
 * target phases. LayerInfo must be filled by ScanLayer before a window scan, because object scans
 * and scale lookups only reach layers it already lists. Windows opened by a scan or update are
 * closed afterwards, and the starting window and common scale are restored even when an exception
 * escapes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using Informatix.MGDS;

using Informatix.MgFuncs;

namespace BulkWndSave
{
    /// <summary>
    /// 対象レイヤー情報クラス
    /// </summary>
    public class LayerInfo
    {
        /// <summary>
        /// @CAD/@Multiのフラグ
        /// </summary>
        private bool bIsCadMulti;

        /// <summary>
        /// @MultiのDBID
        /// </summary>
        private int cfDbid;

        /// <summary>
        /// レイヤー群
        /// </summary>
        private List<cLayerPack> LayerList = new List<cLayerPack>();

        /// <summary>
        /// 管理レイヤー情報固有クラス
        /// </summary>
        private class cLayerPack
        {
            /// <summary>管理レイヤー名</summary>
            public string layerName;

            /// <summary>管理レイヤー番号</summary>
            public int layerNo;

            /// <summary>アセンブリの内包フラグ</summary>
            private bool bIsIncludeAssembly;

            /// <summary>スキャン済みフラグ</summary>
            private bool bIsScaned;

            /// <summary>スケール情報コレクション</summary>
            public List<double> scaleList = new List<double>();

            /// <summary>レイヤー内部のスケールの総数量辞書</summary>
            private Dictionary<double, int> dict = new Dictionary<double, int>();

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="newName">管理レイヤー名</param>
            /// <param name="newNo">管理レイヤー番号</param>
            public cLayerPack(string newName, int newNo)
            {
                this.layerName = newName;
                this.layerNo = newNo;
            }

            /// <summary>
            /// オブジェクトのスケール取得
            /// </summary>
            /// <param name="includeAssembly"></param>
            public void ScanObject(bool includeAssembly)
            {
                // The guard scans each layer at most once for the life of the LayerInfo. A layer
                // reached from target phases of several windows keeps the counts from its first
                // scan, and the includeAssembly value passed on later calls is ignored.
                if (!bIsScaned)
                {
                    this.bIsIncludeAssembly = includeAssembly;

                    this.scaleList.Clear();
                    RecursiveScan(this.layerNo);
                    this.bIsScaned = true;
                }
            }

            /// <summary>
            /// 再帰関数
            /// </summary>
            /// <param name="tarLayerNo">対象レイヤー番号</param>
            private void RecursiveScan(int tarLayerNo)
            {
                // Makes the target layer current so the object count and link queries below apply
                // to it. The recursion changes the current layer, so it is set again after each
                // child returns.
                Cad.CurLayLink(tarLayerNo);
                int aObjCnt = Cad.GetObjectCount("**");
                // An empty layer adds nothing to the list or the counts, and this level of
                // recursion ends here.
                if (aObjCnt < 1)
                {
                    return;
                }
                // The array is sized from the count, so GetObjectLinks fills one link per object.
                int[] aObjNos = new int[aObjCnt];
                Cad.GetObjectLinks(aObjNos, "**", aObjCnt);

                double curScale = default;
                string objTypeName;
                int childLayLinkNo;
                foreach (int curObjLinkNo in aObjNos)
                {
                    Cad.CurObjLink(curObjLinkNo);
                    // Scales are compared as exact double values, so 100 and 100.0000001 become
                    // separate entries in both the list and the counts.
                    Cad.GetCurObjScale(ref curScale);
                    // scaleList holds each distinct scale once, in the order first seen, while
                    // dict counts objects per scale. For example, objects with scales 100, 50, 100
                    // give scaleList [100, 50] and dict {100: 2, 50: 1}.
                    if (!this.scaleList.Contains(curScale))
                    {
                        this.scaleList.Add(curScale);
                    }
                    if (dict.ContainsKey(curScale))
                    {
                        dict[curScale] += 1;
                    }
                    else
                    {
                        dict[curScale] = 1;
                    }
                    // When assemblies are included, objects on an assembly's child layer are
                    // counted into this same layer pack, at any depth of nesting.
                    if (bIsIncludeAssembly == true)
                    {
                        Cad.GetCurObjType(out objTypeName);
                        if (objTypeName.Equals("Assembly"))
                        {
                            // The child layer is found from the parent layer number and the
                            // assembly's object link.
                            childLayLinkNo = Cad.GetLayerOfChild(tarLayerNo, curObjLinkNo);
                            RecursiveScan(childLayLinkNo);
                            //子レイヤーから対象レイヤーに戻す
                            Cad.CurLayLink(tarLayerNo);
                        }
                    }
                }
            }

            /// <summary>
            /// スケール・件数情報を抜き取る
            /// </summary>
            /// <param name="tarList"></param>
            /// <param name="tarDict"></param>
            public void GetScale(List<double> tarList, Dictionary<double, int> tarDict)
            {
                // Merges this layer's distinct scales and counts into the caller's collections and
                // adds counts for scales already present. For example, tarDict {100: 2} plus this
                // layer's {100: 3, 50: 1} gives {100: 5, 50: 1}. A layer that was never scanned
                // contributes nothing, because its scale list is empty.
                foreach (double curScale in this.scaleList)
                {
                    if (!tarList.Contains(curScale))
                    {
                        tarList.Add(curScale);
                    }

                    if (tarDict.ContainsKey(curScale))
                    {
                        // dict always has an entry for curScale, because scaleList and dict are
                        // filled together in RecursiveScan.
                        tarDict[curScale] += dict[curScale];
                    }
                    else
                    {
                        tarDict[curScale] = dict[curScale];
                    }
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayerInfo()
        {

        }

        /// <summary>
        /// @MultiのDB-IDの格納
        /// </summary>
        /// <param name="newCfDbid"></param>
        public void SetMultiDB(int newCfDbid)
        {
            // Switches ScanLayer to the multi database path. Without this call, layers are read
            // from the current drawing.
            bIsCadMulti = true;
            cfDbid = newCfDbid;
        }

        /// <summary>
        /// レイヤー情報走査
        /// </summary>
        public void ScanLayer()
        {
            int layerEntry;
            int linkEntry;
            bool bOK;
            string curLayerName = default;
            string MgLayerName;
            int MgLayerNo;

            if (bIsCadMulti == true)
            {
                // Opens a layer query on the database. If either the layer query or the link query
                // cannot be opened, the layer list stays empty.
                layerEntry = CF.QLayerOpen(cfDbid, false, "*", "*");
                if (layerEntry != -1)
                {
                    linkEntry = CF.QLinkOpen(cfDbid, false);
                    if (linkEntry != -1)
                    {
                        CF.QLayerMoveLast(layerEntry);
                        bOK = CF.QLayerMoveFirst(layerEntry);
                        // Walks the layers from first to last and stores each name with its link
                        // number, which is the key that ScanObject and GetScale later match.
                        while (bOK)
                        {
                            CF.QLayerGetName(layerEntry, ref curLayerName);
                            int layLinkNo;
                            CF.QLayerGetLinkNumber(layerEntry, out layLinkNo);
                            LayerList.Add(new cLayerPack(curLayerName, layLinkNo));
                            bOK = CF.QLayerMoveNext(layerEntry);
                        }
                        return;
                    }
                }
            }
            else
            {
                // In drawing mode, the first call returns the first layer's name and number, and
                // LayerNext continues until it reports false.
                bOK = Cad.LayerScanStart("*", out MgLayerName, out MgLayerNo);
                while (bOK)
                {
                    this.LayerList.Add(new cLayerPack(MgLayerName, MgLayerNo));
                    bOK = Cad.LayerNext(out MgLayerName, out MgLayerNo);
                }
            }
        }

        /// <summary>
        /// オブジェクト走査
        /// </summary>
        /// <param name="tarLayerNo"></param>
        /// <param name="includeAssembly"></param>
        public void ScanObject(int tarLayerNo, bool includeAssembly)
        {
            // Only the first pack with a matching layer number is scanned, and an unknown number
            // does nothing.
            foreach (cLayerPack curLayerPack in this.LayerList)
            {
                if (curLayerPack.layerNo.Equals(tarLayerNo))
                {
                    curLayerPack.ScanObject(includeAssembly);
                    break;
                }
            }
        }

        /// <summary>
        /// スケール及び件数情報の取得
        /// </summary>
        /// <param name="tarLayerNo"></param>
        /// <param name="tarList"></param>
        /// <param name="tarDict"></param>
        public void GetScale(int tarLayerNo, List<double> tarList, Dictionary<double, int> tarDict)
        {
            // An unknown layer number leaves tarList and tarDict unchanged.
            foreach (cLayerPack curLayerPack in this.LayerList)
            {
                if (curLayerPack.layerNo.Equals(tarLayerNo))
                {
                    curLayerPack.GetScale(tarList, tarDict);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 対象ウィンドウ情報クラス
    /// </summary>
    public class WndInfo
    {
        /// <summary>
        /// 対象ウィンドウ群
        /// </summary>
        private List<cWndPack> WndList = new List<cWndPack>();

        /// <summary>
        /// @CAD/@Multiのフラグ
        /// </summary>
        private bool bIsCadMulti;

        /// <summary>
        /// @MultiのDBID
        /// </summary>
        private int cfDbid;

        /// <summary>
        /// 起動時のカレントウィンドウ名
        /// </summary>
        private string curWndName;

        /// <summary>
        /// 登録済みレイヤー情報
        /// </summary>
        private LayerInfo layerInfo;

        /// <summary>
        /// アセンブリの内包フラグ
        /// </summary>
        private bool bIsIncludeAssembly;

        /// <summary>
        /// ウィンドウ枠取得フラグ
        /// </summary>
        private bool bIncludeHittable;

        /// <summary>
        /// ウィンドウ表示取得フラグ
        /// </summary>
        private bool bIncludeVisible;

        /// <summary>
        /// ウィンドウ非表示取得フラグ
        /// </summary>
        private bool bIncludeInvisible;

        /// <summary>
        /// 共通スケールの保存用
        /// </summary>
        private double curAxesScale = 1.0;

        /// <summary>
        /// 共通スケール(Get)
        /// </summary>
        public double CommonScale
        {
            // Holds the common scale read at the start of the last scan or update, or 1.0 before
            // either runs.
            get { return this.curAxesScale; }
        }

        /// <summary>
        /// 置き換えスケール群
        /// </summary>
        private List<RenewPack> scaleList;

        /// <summary>
        /// レイヤーからスケールの書き込みをする場合
        /// </summary>
        /// <param name="newLayerInfo"></param>
        /// <param name="includeAssembly"></param>
        public WndInfo(LayerInfo newLayerInfo, bool includeAssembly)
        {
            // Used for scanning. scaleList stays null here, so UpdateScale needs the other
            // constructor.
            this.layerInfo = newLayerInfo;
            this.bIsIncludeAssembly = includeAssembly;
        }

        /// <summary>
        /// Excelファイルからスケールの書き込みをする場合
        /// </summary>
        /// <param name="newScaleList"></param>
        public WndInfo(List<RenewPack> newScaleList)
        {
            // Used for updating. layerInfo stays null here, so scanning and AddGrid need the other
            // constructor.
            this.scaleList = newScaleList;
        }

        /// <summary>
        /// @MultiのDB-IDの格納
        /// </summary>
        /// <param name="newCfDbid"></param>
        public void SetMultiDB(int newCfDbid)
        {
            bIsCadMulti = true;
            cfDbid = newCfDbid;
        }

        /// <summary>
        /// フェーズ状態の格納
        /// </summary>
        public void SetStatus(bool bHittable, bool bVisible, bool bInvisible)
        {
            // These flags decide which phase states count as targets in cWndPack.ScanPhase. They
            // must be set before ScanWindow and are false until then.
            this.bIncludeHittable = bHittable;
            this.bIncludeVisible = bVisible;
            this.bIncludeInvisible = bInvisible;
        }

        /// <summary>
        /// ウィンドウ情報走査
        /// </summary>
        public void ScanWindow()
        {
            try
            {
                // Window updates and screen redraw are suppressed for the whole scan and turned
                // back on in finally, even when the scan throws.
                MgSession.LockWindowUpdate();
                Cad.ScreenUpdateMode(ScreenUpdate.AUTO_OFF);
                this.ScanWindowLock();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                Cad.ScreenUpdateMode(ScreenUpdate.AUTO_ON);
                MgSession.UnLockWindowUpdate();
            }
        }

        /// <summary>
        /// ウィンドウ情報走査core
        /// </summary>
        private void ScanWindowLock()
        {
            // Holds handles only for windows this scan opens itself, so they can be closed at the
            // end without touching windows that were already open.
            List<int> openedWnds = new List<int>();

            //共通スケールの格納
            Cad.GetSetAxesScale(out this.curAxesScale);

            //開いたウィンドウが全部閉じられてしまった場合の例外処理
            try
            {
                // GetSetWndName throws when no window is current. The empty name then makes the
                // restore at the end skip switching windows.
                Cad.GetSetWndName(out curWndName);
            }
            catch (System.Exception)
            {
                curWndName = string.Empty;
            }


            //全ウィンドウのフルパス名の格納先
            List<string> fullWndNameList = new List<string>();
            //全ウィンドウの短縮名の格納先
            List<string> dispNameList = new List<string>();


            // Multi mode lists .wnd files on disk under every alias of the database. Drawing mode
            // lists the windows MicroGDS reports.
            if (bIsCadMulti == true)
            {
                //エイリアスのスキャン開始
                int aliasEntry = CF.QAliasOpen(cfDbid, false, "*", AliasName.FULL_NAME);

                if (aliasEntry != -1)
                {
                    //エイリアスをカレントにする
                    CF.QAliasMoveLast(aliasEntry);
                    // Walks every alias, reading its name and path; each path is made absolute
                    // before its files are listed.
                    bool b = CF.QAliasMoveFirst(aliasEntry);
                    while (b)
                    {
                        //カレントのエイリアス名の取得
                        string curAliasName = string.Empty;
                        CF.QAliasGetName(aliasEntry, ref curAliasName);

                        //カレントのエイリアス名のパスを取得
                        string curAliasPath = string.Empty;
                        CF.QAliasGetPath(aliasEntry, ref curAliasPath);

                        //絶対パスに変更
                        string absAliasPath;
                        CF.DBMakeAbsolute(cfDbid, curAliasPath, out absAliasPath);

                        //サブフォルダまで走査するか判定
                        System.IO.SearchOption searchOption = SearchOption.TopDirectoryOnly;
                        bool isExpandable = false;
                        // An expandable alias includes .wnd files from all its subfolders;
                        // otherwise only its top folder is searched.
                        CF.QAliasGetExpandable(aliasEntry, ref isExpandable);
                        if (isExpandable)
                        {
                            searchOption = SearchOption.AllDirectories;
                        }

                        //エイリアスパスの下の全てのwndファイル名を取得
                        string[] wndFullPaths;
                        wndFullPaths = Directory.GetFiles(absAliasPath, "*.wnd", searchOption);
                        foreach (string wndFullPath in wndFullPaths)
                        {
                            //絶対パスのフルパス名の格納
                            fullWndNameList.Add(wndFullPath);
                            //エイリアス名付きのフルパス名の格納
                            string dispName = wndFullPath.Replace(absAliasPath + Path.DirectorySeparatorChar, "<" + curAliasName + ">");
                            // The display name swaps the alias root and its separator for the
                            // alias name in angle brackets. For example, alias P rooted at folder
                            // R with file R\sub\a.wnd gives <P>sub\a.wnd. Both lists grow
                            // together, so index i names the same file in each.
                            dispNameList.Add(dispName);
                        }

                        //次のエイリアスをカレントにする
                        b = CF.QAliasMoveNext(aliasEntry);
                    }
                }
            }
            else
            {
                //@CAD状態でウィンドウのスキャン
                bool bOK = Cad.WndScanStart("*", out string curWindowName);
                // In drawing mode the same window name serves as both the load name and the
                // display name.
                while (bOK)
                {
                    fullWndNameList.Add(curWindowName);
                    dispNameList.Add(curWindowName);

                    bOK = Cad.WndNext(out curWindowName);
                }
            }

            //WND対象ループ
            try
            {
                for (int i = 0; i < fullWndNameList.Count; i++)
                {
                    string curWndLdName = fullWndNameList[i];
                    string curWndDispName = dispNameList[i];

                    try
                    {
                        // A window that is already open just becomes current. If SetWndName
                        // throws, the window is treated as not open: the file is opened and its
                        // handle is kept for closing later.
                        Cad.SetWndName(curWndLdName);
                    }
                    catch (System.Exception)
                    {
                        Cad.OpenWnd(curWndLdName, false);

                        int openedWnd = Cad.GetSetWndHandle();
                        openedWnds.Add(openedWnd);
                    }
                    finally
                    {
                        // The window update lock is applied again after every switch or open.
                        MgSession.LockWindowUpdate();
                    }

                    // Order matters. GetScaleAndUnit reads axes while this window is current,
                    // ScanPhase fills the phase list, and ScanObject uses that list to scan only
                    // the layers of target phases.
                    cWndPack curWndPack = new cWndPack(curWndLdName, curWndDispName, layerInfo, bIsIncludeAssembly);

                    curWndPack.GetScaleAndUnit();
                    curWndPack.ScanPhase(this.bIncludeHittable, this.bIncludeVisible, this.bIncludeInvisible);
                    curWndPack.ScanObject();

                    this.WndList.Add(curWndPack);
                }
            }
            finally
            {
                // Runs even if a window fails mid-loop. Opened windows are closed while the
                // session is detached, and Attach in finally reconnects even if a close throws.
                if (openedWnds.Count > 0)
                {
                    //処理を終了する前に要らん子を閉める
                    try
                    {
                        MgSession.Detach();
                        foreach (int curWndHdl in openedWnds)
                        {
                            Cad.SetWndHandle(curWndHdl);
                            Cad.CloseView();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        MgSession.Attach();
                        openedWnds.Clear();
                    }
                }

                //カレントウィンドウ名の復元
                if (!curWndName.Equals(string.Empty))
                {
                    // Returns to the starting window, then writes back the common scale read at
                    // the start, which GetScaleAndUnit may have changed by restoring each window's
                    // saved axes.
                    Cad.SetWndName(curWndName);
                }
                //共通スケールの復元
                Cad.SetAxesScale(this.curAxesScale);
            }
        }



        /// <summary>
        /// スケール更新
        /// </summary>
        public void UpdateScale()
        {
            try
            {
                // The same lock and redraw handling as ScanWindow, restored in finally.
                MgSession.LockWindowUpdate();
                Cad.ScreenUpdateMode(ScreenUpdate.AUTO_OFF);
                this.UpdateScaleLock();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                Cad.ScreenUpdateMode(ScreenUpdate.AUTO_ON);
                MgSession.UnLockWindowUpdate();
            }
        }

        /// <summary>
        /// スケール更新core
        /// </summary>
        private void UpdateScaleLock()
        {
            List<int> openedWnds = new List<int>();

            //共通スケールの格納
            Cad.GetSetAxesScale(out this.curAxesScale);

            //開いたウィンドウが全部閉じられてしまった場合の例外処理
            try
            {
                Cad.GetSetWndName(out curWndName);
            }
            catch (System.Exception)
            {
                curWndName = string.Empty;
            }

            try
            {
                // Each RenewPack names a window file. It is switched to if it is already open;
                // otherwise it is opened and its handle is kept for closing.
                foreach (RenewPack curPack in this.scaleList)
                {
                    bool bOK = false;
                    string fullWndName = curPack.WndName;

                    try
                    {
                        Cad.SetWndName(fullWndName);
                        bOK = true;
                    }
                    catch (System.Exception)
                    {
                    }

                    if (!bOK)
                    {
                        try
                        {
                            Cad.OpenWnd(fullWndName, false);

                            int openedWnd = Cad.GetSetWndHandle();
                            openedWnds.Add(openedWnd);

                            bOK = true;
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    // A window that can be neither switched to nor opened stops the whole update.
                    // Packs handled before it keep their written axes, and the finally block still
                    // closes opened windows and restores state.
                    if (!bOK)
                    {
                        throw new System.Exception("ウィンドウ「" + fullWndName + "」を開くことができません。");
                    }

                    Cad.AxesResynch();

                    // Scale and units are written only when the pack asks for them, so a pack with
                    // both flags false just re-saves the window's current axes.
                    if (curPack.IsSaveScale == true)
                    {
                        Cad.SetAxesScale(curPack.Scale);
                    }
                    if (curPack.IsSaveUnit == true)
                    {
                        Cad.SetUnits(curPack.Unit, curPack.DecPlace);
                    }

                    //開いたウィンドウを保存する
                    Cad.SetWndSaveAxes();
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (openedWnds.Count > 0)
                {
                    //処理を終了する前に要らん子を閉める
                    try
                    {
                        MgSession.Detach();
                        foreach (int curWndHdl in openedWnds)
                        {
                            Cad.SetWndHandle(curWndHdl);
                            // In multi mode, opened windows are closed with Save.CHANGE_SAVE; in
                            // drawing mode they are closed as views.
                            if (bIsCadMulti)
                            {
                                Cad.CloseWindow(Save.CHANGE_SAVE);
                            }
                            else
                            {
                                Cad.CloseView();
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        MgSession.Attach();
                        openedWnds.Clear();
                    }
                }

                //カレントウィンドウ名の復元
                if (!curWndName.Equals(string.Empty))
                {
                    // Restores the starting window and common scale, as after a scan.
                    Cad.SetWndName(curWndName);
                }
                //共通スケールの復元
                Cad.SetAxesScale(this.curAxesScale);
            }
        }


        /// <summary>
        /// グリッドへの追加
        /// </summary>
        /// <param name="TarRows"></param>
        public void AddGrid(DataGridViewRowCollection TarRows)
        {
            // Adds one grid row per scanned window, in scan order, with scale counts drawn from
            // the shared layerInfo.
            foreach (cWndPack curWndPack in this.WndList)
            {
                curWndPack.AddGrid(TarRows, this.layerInfo);
            }
        }

        /// <summary>
        /// Per-window record. The set values are the axes that were current on arrival, and the
        /// save values are those restored from the window; AddGrid shows the two side by side.
        /// </summary>
        private class cWndPack
        {
            /// <summary>
            /// WNDファイル(絶対パス付)
            /// </summary>
            private string FullWndName = string.Empty;
            /// <summary>
            /// WND表示名(相対パス付)
            /// </summary>
            private string DispWndName = string.Empty;

            /// <summary>
            /// フェーズ情報群
            /// </summary>
            public List<cPhasePack> phaseList = new List<cPhasePack>();

            /// <summary>
            /// Get対象情報管理
            /// </summary>
            private LayerInfo layerInfo;

            /// <summary>
            /// アセンブリの内包フラグ
            /// </summary>
            private bool bIsIncludeAssembly;

            /// <summary>
            /// 倍率基準値
            /// </summary>
            private double setAxesScale = 1;
            /// <summary>
            /// 倍率保存値
            /// </summary>
            private double saveAxesScale = 1;

            /// <summary>
            /// 単位基準値
            /// </summary>
            private int setDec;

            /// <summary>
            /// 単位保存値
            /// </summary>
            private int saveDec;

            /// <summary>
            /// 単位基準値
            /// </summary>
            private string setUnit = string.Empty;

            /// <summary>
            /// 単位保存値
            /// </summary>
            private string saveUnit = string.Empty;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="newFullWndName"></param>
            /// <param name="newDispWndName"></param>
            /// <param name="newLayerInfo"></param>
            /// <param name="newIncludeAssembly"></param>
            public cWndPack(string newFullWndName, string newDispWndName, LayerInfo newLayerInfo, bool newIncludeAssembly)
            {
                this.FullWndName = newFullWndName;
                this.DispWndName = newDispWndName;
                this.layerInfo = newLayerInfo;
                this.bIsIncludeAssembly = newIncludeAssembly;
            }

            /// <summary>
            /// スケールと単位の取得
            /// </summary>
            public void GetScaleAndUnit()
            {
                //まずは基準値の取得
                Cad.AxesResynch();   //保険
                // Reads the current axes first, because SetWndRestoreAxes below replaces them with
                // the window's saved axes. GetSetUnits returns the decimal places and outputs the
                // unit name.
                Cad.GetSetAxesScale(out this.setAxesScale);
                this.setDec = Cad.GetSetUnits(out this.setUnit);

                //保存値の取得
                Cad.SetWndRestoreAxes();
                Cad.AxesResynch();   //保険
                Cad.GetSetAxesScale(out this.saveAxesScale);
                this.saveDec = Cad.GetSetUnits(out this.saveUnit);

                //第一水準オンリーバージョンにする
                this.setUnit = Funcs.UnitSet.GetJpUnitName(this.setUnit);
                // Both unit names go through the same conversion, so AddGrid compares them in one
                // form.
                this.saveUnit = Funcs.UnitSet.GetJpUnitName(this.saveUnit);
            }

            /// <summary>
            /// フェーズ情報の取得
            /// </summary>
            /// <param name="bHittable"></param>
            /// <param name="bVisible"></param>
            /// <param name="bInvisible"></param>
            public void ScanPhase(bool bHittable, bool bVisible, bool bInvisible)
            {
                //カレントウィンドウのフェーズとファンクションリスト
                string curPhaseName;
                int curPhaseLink;
                string curPhaseStatus = default;
                // Phases are numbered from 1, and the loop stops at the first number CurPhaseNum
                // rejects. A window with no phases leaves the list empty.
                for (int i = 1; Cad.CurPhaseNum(i); i++)
                {
                    Cad.GetCurPhaseName(out curPhaseName);
                    curPhaseLink = Cad.GetCurPhaseLink();
                    Cad.GetCurPhase("STATE", ref curPhaseStatus);

                    // EDITABLE phases are always targets. HITTABLE, VISIBLE and INVISIBLE follow
                    // the flags from SetStatus, and any other state stays a target.
                    bool flag = true;
                    if (curPhaseStatus.Equals("EDITABLE"))
                    {
                        flag = true;
                    }
                    else if (curPhaseStatus.Equals("HITTABLE"))
                    {
                        flag = bHittable;
                    }
                    else if (curPhaseStatus.Equals("VISIBLE"))
                    {
                        flag = bVisible;
                    }
                    else if (curPhaseStatus.Equals("INVISIBLE"))
                    {
                        flag = bInvisible;
                    }

                    // The phase link number is stored as layerNo and is later matched against
                    // LayerInfo layer numbers.
                    phaseList.Add(new cPhasePack(curPhaseName, curPhaseLink, curPhaseStatus, flag));
                }
            }

            /// <summary>
            /// レイヤー情報へオブジェクトスキャンコマンドを投げる
            /// </summary>
            public void ScanObject()
            {
                foreach (cPhasePack curPhasePack in this.phaseList)
                {
                    // Phases that are not targets are never scanned, so their layers contribute no
                    // counts in AddGrid.
                    if (curPhasePack.isTarget)
                    {
                        this.layerInfo.ScanObject(curPhasePack.layerNo, this.bIsIncludeAssembly);
                    }
                }
            }

            /// <summary>
            /// データグリッドへの出力
            /// </summary>
            /// <param name="TarRows"></param>
            /// <param name="tarLayerInfo"></param>
            public void AddGrid(DataGridViewRowCollection TarRows, LayerInfo tarLayerInfo)
            {
                //倍率の保険列の表記
                string axesScaleBackup = string.Empty;
                // When the current scale differs from the saved one, it is shown in brackets after
                // it. For example, saved 100 with current 50 gives 100 (50); equal values show
                // only the saved scale.
                if (this.setAxesScale != this.saveAxesScale)
                {
                    axesScaleBackup = this.setAxesScale.ToString();
                }
                int HitCount = 0; //対象フェーズの件数
                List<double> targetScaleList = new List<double>(); //スケールに限らずdoubleの値は64ビット浮動小数点数で来る
                Dictionary<double, int> targetScaleDict = new Dictionary<double, int>(); //スケールに限らずdoubleの値は64ビット浮動小数点数で来る
                foreach (cPhasePack curPhasePack in this.phaseList)
                {
                    // Counts from every target phase are merged. HitCount over the total phase
                    // count gives text such as 2/5.
                    if (curPhasePack.isTarget)
                    {
                        tarLayerInfo.GetScale(curPhasePack.layerNo, targetScaleList, targetScaleDict);
                        HitCount++;
                    }
                }

                int totalNumber = 0;
                foreach (int eachNumber in targetScaleDict.Values)
                {
                    totalNumber += eachNumber;
                }

                double maxPercentage = 0;    //該当スケール全体の中で最も大きい割合を格納する
                double typeScale = 0;   //該当スケール全体の中で最も件数多いやつのスケールを格納する
                // Sorting in ascending order, and replacing the top share only when a share is
                // strictly greater, makes the smallest scale win a tie. With counts {50: 1, 100:
                // 3} and a total of 4, the shares are 0.25 and 0.75, so 100 is preselected.
                targetScaleList.Sort();   //昇順に並べる
                MultiComboBoxCell aRatioList = new MultiComboBoxCell();

                foreach (double myScale in targetScaleList)
                {
                    // totalNumber is at least 1 whenever this loop runs, because every listed
                    // scale has a count of at least 1.
                    double myPercentage = (double)targetScaleDict[myScale] / totalNumber;
                    ScalePack myPack = new ScalePack(myScale, myPercentage);
                    aRatioList.Items.Add(myPack);
                    
                    if (myPercentage > maxPercentage)
                    {
                        maxPercentage = myPercentage;
                        typeScale = myScale;
                    }
                }
                aRatioList.DisplayMember = "displayScale";
                // When no scales are found, the combo cell is left without a value.
                if (targetScaleList.Count > 0)
                {
                    aRatioList.Value = typeScale.ToString();
                }

                string saveScaleBackup = this.saveAxesScale.ToString();
                if (axesScaleBackup != string.Empty)
                {
                    saveScaleBackup += " (" + axesScaleBackup + ")";
                }

                string saveUnitBackup = this.saveUnit;
                // Units and decimal places follow the same pattern: the saved value comes first,
                // with the current value in brackets when the two differ.
                if (saveUnitBackup != this.setUnit)
                {
                    saveUnitBackup += " (" + this.setUnit + ")";
                }

                string saveDecBackup = this.saveDec.ToString();
                if (this.saveDec != this.setDec)
                {
                    saveDecBackup += " (" + this.setDec.ToString() + ")";
                }

                // The value order must match the grid's column order. The null entry gets no value
                // here; the combo cell is put into Funcs.t_ScaleRatio_Column_Index right after.
                int RowIdx = TarRows.Add(
                    //カレントファイルのフルパス
                    this.FullWndName
                //カレントファイルの表示名
                , this.DispWndName
                //該当フェーズの件数
                , HitCount.ToString() + "/" + this.phaseList.Count.ToString()
                //オブジェクト総数
                , totalNumber.ToString()
                //該当するスケールの予備
                , saveScaleBackup
                //リストボックスの予備
                , null
                //空文字列の予備（誤認防止で置いている。機能はありません）
                , string.Empty
                //該当する単位の予備
                , saveUnitBackup
                //空文字列の予備（誤認防止で置いている。機能はありません）
                , string.Empty
                //該当する小数点の場
                , saveDecBackup
                    //空文字列の予備（誤認防止で置いている。機能はありません）
                    , string.Empty
                 );
                TarRows[RowIdx].Cells[Funcs.t_ScaleRatio_Column_Index] = aRatioList;
                //Mono ではセルの差し替えが挿入になるため、押し出された元のセルを除く
                if (TarRows[RowIdx].Cells.Count > TarRows[RowIdx].DataGridView.ColumnCount)
                {
                    TarRows[RowIdx].Cells.RemoveAt(Funcs.t_ScaleRatio_Column_Index + 1);
                }
            }
        }

        /// <summary>
        /// 管理フェーズ情報固有クラス
        /// </summary>
        private class cPhasePack
        {
            /// <summary>処理対象レイヤー名</summary>
            public string layerName;

            /// <summary>処理対象レイヤー番号</summary>
            public int layerNo;

            /// <summary>レイヤーステータス</summary>
            public string phaseStatus;

            /// <summary>処理対象フラグ</summary>
            public bool isTarget;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="newLayerName">処理対象レイヤー名</param>
            /// <param name="newLinkNo">処理対象レイヤー番号</param>
            /// <param name="newStatus">レイヤー状態</param>
            /// <param name="newTargetFlag">処理対象フラグ</param>
            public cPhasePack(string newLayerName, int newLinkNo, string newStatus, bool newTargetFlag)
            {
                this.layerName = newLayerName;
                this.layerNo = newLinkNo;
                this.phaseStatus = newStatus;
                this.isTarget = newTargetFlag;
            }
        }
    }
}
