// MicroGDS のスタンドイン：プログラムが呼ぶ Cad API（図面は環境変数 MICROGDS_DRAWING の XML ファイル）
using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;

namespace Informatix.MGDS
{
    public enum Sys { NULLSYS, CAD, MDS }

    public enum ScreenUpdate { AUTO_OFF, AUTO_ON }

    public enum AliasName { FULL_NAME }

    public enum Save { CHANGE_SAVE }

    /// <summary>
    /// MicroGDS とのコンバセーション
    /// </summary>
    public class Conversation
    {
        public bool Started { get; private set; }

        public void Start(int sessionId, int timeout)
        {
            if (Cad.GetSessionCount() < 1 || sessionId != Process.GetCurrentProcess().Id)
            {
                throw new InvalidOperationException("MicroGDS のセッション " + sessionId + " に接続できません。");
            }
            this.Started = true;
        }

        public void Stop()
        {
            this.Started = false;
        }
    }

    /// <summary>
    /// MicroGDS の Cad API
    /// </summary>
    public static class Cad
    {
        private static Drawing drawing;
        private static Cursor wndScan;
        private static Cursor layerScan;

        /// <summary>
        /// 開かれている図面（未読込なら読み込む）
        /// </summary>
        private static Drawing D
        {
            get { return drawing ?? (drawing = Drawing.Load()); }
        }

        private static int Int(XmlElement e, string name)
        {
            return int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture);
        }

        // ---- セッション ----
        public static int GetSessionCount()
        {
            return Environment.GetEnvironmentVariable("MICROGDS_DRAWING") == null ? 0 : 1;
        }

        public static int GetSessionIDs(int[] ids, int max)
        {
            if (GetSessionCount() < 1 || max < 1)
            {
                return 0;
            }
            ids[0] = Process.GetCurrentProcess().Id;
            drawing = Drawing.Load();
            return 1;
        }

        public static Sys GetSystemType(out int fileVersion, out int osVersion)
        {
            fileVersion = 0;
            osVersion = 0;
            return D.System;
        }

        public static void GetSetData(out string name)
        {
            name = D.Path;
        }

        public static void ScreenUpdateMode(ScreenUpdate mode)
        {
        }

        // ---- ウィンドウ ----
        public static bool WndScanStart(string filter, out string name)
        {
            wndScan = new Cursor(D.Doc.DocumentElement.SelectNodes("window"));
            return ReadName(wndScan.MoveFirst(), wndScan, out name);
        }

        public static bool WndNext(out string name)
        {
            return ReadName(wndScan.MoveNext(), wndScan, out name);
        }

        private static bool ReadName(bool ok, Cursor cursor, out string name)
        {
            name = ok ? cursor.Item.GetAttribute("name") : string.Empty;
            return ok;
        }

        public static void OpenWnd(string name, bool flag)
        {
            D.Open(name);
        }

        public static void SetWndName(string name)
        {
            D.Select(v => v.Name == name);
        }

        public static void GetSetWndName(out string name)
        {
            name = D.CurrentView.Name;
        }

        public static int GetSetWndHandle()
        {
            return D.CurrentView.Handle;
        }

        public static void SetWndHandle(int handle)
        {
            D.Select(v => v.Handle == handle);
        }

        public static void CloseView()
        {
            D.Close();
        }

        public static void CloseWindow(Save mode)
        {
            D.Close();
        }

        // ---- 軸 ----
        public static void GetSetAxesScale(out double scale)
        {
            scale = D.Active.Scale;
        }

        public static void SetAxesScale(double scale)
        {
            D.Active.Scale = scale;
        }

        public static int GetSetUnits(out string unit)
        {
            unit = D.Active.Unit;
            return D.Active.Dec;
        }

        public static void SetUnits(string unit, int dec)
        {
            D.Active.Unit = unit;
            D.Active.Dec = dec;
        }

        public static void AxesResynch()
        {
        }

        public static void SetWndRestoreAxes()
        {
            D.CurrentView.Read(D.CurrentView.Def);
        }

        public static void SetWndSaveAxes()
        {
            View v = D.CurrentView;
            v.Write(v.Def);
            v.Def.OwnerDocument.Save(v.DefFile);
        }

        // ---- フェーズ ----
        public static bool CurPhaseNum(int index)
        {
            XmlNodeList phases = D.CurrentView.Def.SelectNodes("phase");
            D.Phase = index >= 1 && index <= phases.Count ? (XmlElement)phases[index - 1] : null;
            return D.Phase != null;
        }

        public static void GetCurPhaseName(out string name)
        {
            name = D.Phase.GetAttribute("name");
        }

        public static int GetCurPhaseLink()
        {
            return Int(D.Phase, "layer");
        }

        public static void GetCurPhase(string key, ref string value)
        {
            value = D.Phase.GetAttribute(key.ToLowerInvariant());
        }

        // ---- レイヤー・オブジェクト ----
        public static bool LayerScanStart(string filter, out string name, out int link)
        {
            layerScan = new Cursor(D.Doc.DocumentElement.SelectNodes("layer"));
            return ReadLayer(layerScan.MoveFirst(), out name, out link);
        }

        public static bool LayerNext(out string name, out int link)
        {
            return ReadLayer(layerScan.MoveNext(), out name, out link);
        }

        private static bool ReadLayer(bool ok, out string name, out int link)
        {
            link = ok ? Int(layerScan.Item, "link") : 0;
            return ReadName(ok, layerScan, out name);
        }

        public static bool CurLayLink(int link)
        {
            D.Layer = D.Find("layer", "link", link.ToString(CultureInfo.InvariantCulture));
            return D.Layer != null;
        }

        public static int GetObjectCount(string filter)
        {
            return D.Layer == null ? 0 : D.Layer.SelectNodes("object").Count;
        }

        public static void GetObjectLinks(int[] links, string filter, int count)
        {
            XmlNodeList objects = D.Layer.SelectNodes("object");
            for (int i = 0; i < count && i < objects.Count; i++)
            {
                links[i] = Int((XmlElement)objects[i], "link");
            }
        }

        /// <summary>
        /// レイヤー上のオブジェクトをリンク番号で探す（無ければ null）
        /// </summary>
        private static XmlElement ObjectOn(XmlElement layer, int link)
        {
            return layer == null ? null : (XmlElement)layer.SelectSingleNode("object[@link='" + link.ToString(CultureInfo.InvariantCulture) + "']");
        }

        public static bool CurObjLink(int link)
        {
            D.Object = ObjectOn(D.Layer, link);
            return D.Object != null;
        }

        public static void GetCurObjScale(ref double scale)
        {
            scale = double.Parse(D.Object.GetAttribute("scale"), CultureInfo.InvariantCulture);
        }

        public static void GetCurObjType(out string type)
        {
            type = D.Object.GetAttribute("type");
        }

        public static int GetLayerOfChild(int layerLink, int objectLink)
        {
            return Int(ObjectOn(D.Find("layer", "link", layerLink.ToString(CultureInfo.InvariantCulture)), objectLink), "child");
        }
    }
}
