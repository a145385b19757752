// MicroGDS のスタンドイン：MicroGDS で開かれている図面（XML ファイル）とウィンドウの状態
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Informatix.MGDS
{
    /// <summary>
    /// 軸（縮尺・単位・小数位）
    /// </summary>
    internal class Axes
    {
        public double Scale = 1;
        public string Unit = "mm";
        public int Dec;

        /// <summary>
        /// 要素の属性から読み込む
        /// </summary>
        public void Read(XmlElement e)
        {
            this.Scale = double.Parse(e.GetAttribute("scale"), CultureInfo.InvariantCulture);
            this.Unit = e.GetAttribute("unit");
            this.Dec = int.Parse(e.GetAttribute("dec"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 要素の属性へ書き込む
        /// </summary>
        public void Write(XmlElement e)
        {
            e.SetAttribute("scale", this.Scale.ToString("R", CultureInfo.InvariantCulture));
            e.SetAttribute("unit", this.Unit);
            e.SetAttribute("dec", this.Dec.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 開いているウィンドウ（現在の軸と、元のウィンドウ定義）
    /// </summary>
    internal class View : Axes
    {
        public string Name;
        public int Handle;
        public XmlElement Def;
        public string DefFile;
    }

    /// <summary>
    /// 要素の列を順に辿るカーソル
    /// </summary>
    internal class Cursor
    {
        private readonly List<XmlElement> items = new List<XmlElement>();
        private int pos = -1;

        public Cursor(XmlNodeList nodes)
        {
            foreach (XmlElement e in nodes)
            {
                this.items.Add(e);
            }
        }

        public XmlElement Item
        {
            get { return this.pos >= 0 && this.pos < this.items.Count ? this.items[this.pos] : null; }
        }

        public bool MoveFirst()
        {
            this.pos = 0;
            return this.Item != null;
        }

        public bool MoveLast()
        {
            this.pos = this.items.Count - 1;
            return this.Item != null;
        }

        public bool MoveNext()
        {
            this.pos++;
            return this.Item != null;
        }
    }

    /// <summary>
    /// MicroGDS で開かれている図面
    /// </summary>
    internal class Drawing
    {
        /// <summary>図面ファイル（フルパス、未オープンは空）</summary>
        public string Path = string.Empty;
        public XmlDocument Doc;
        public Sys System = Sys.NULLSYS;
        public List<View> Views = new List<View>();
        public View Current;
        /// <summary>ウィンドウが無い時の MicroGDS 自身の軸</summary>
        public Axes Own = new Axes();
        public XmlElement Layer;
        public XmlElement Object;
        public XmlElement Phase;
        private int lastHandle;

        /// <summary>
        /// 環境変数 MICROGDS_DRAWING の図面を開く
        /// </summary>
        public static Drawing Load()
        {
            Drawing d = new Drawing();
            string file = Environment.GetEnvironmentVariable("MICROGDS_DRAWING");
            if (!File.Exists(file))
            {
                return d;
            }
            d.Path = global::System.IO.Path.GetFullPath(file);
            d.Doc = new XmlDocument();
            d.Doc.Load(d.Path);
            d.System = d.Doc.DocumentElement.GetAttribute("system") == "MDS" ? Sys.MDS : Sys.CAD;

            View current = null;
            foreach (XmlElement e in d.Doc.DocumentElement.SelectNodes("view"))
            {
                View v = d.Open(d.System == Sys.MDS ? d.MakeAbsolute(e.GetAttribute("window")) : e.GetAttribute("window"));
                v.Read(e);
                if (e.GetAttribute("current") == "true")
                {
                    current = v;
                }
            }
            d.Current = current ?? d.Current;
            return d;
        }

        /// <summary>
        /// 図面ファイルのフォルダからの相対パスを絶対パスにする
        /// </summary>
        public string MakeAbsolute(string path)
        {
            return global::System.IO.Path.GetFullPath(global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(this.Path), path));
        }

        /// <summary>
        /// 現在の軸（ウィンドウが無ければ MicroGDS 自身の軸）
        /// </summary>
        public Axes Active
        {
            get { return (Axes)this.Current ?? this.Own; }
        }

        /// <summary>
        /// カレントウィンドウ（無ければ例外）
        /// </summary>
        public View CurrentView
        {
            get
            {
                if (this.Current == null)
                {
                    throw new InvalidOperationException("ウィンドウが開かれていません。");
                }
                return this.Current;
            }
        }

        /// <summary>
        /// ウィンドウ定義を新しいウィンドウとして開き、カレントにする
        /// </summary>
        public View Open(string name)
        {
            View v = new View();
            v.Name = name;
            if (this.System == Sys.MDS)
            {
                XmlDocument wnd = new XmlDocument();
                wnd.Load(name);
                v.Def = wnd.DocumentElement;
                v.DefFile = name;
            }
            else
            {
                v.Def = this.Find("window", "name", name);
                v.DefFile = this.Path;
            }
            if (v.Def == null)
            {
                throw new ArgumentException("ウィンドウ定義がありません：" + name);
            }
            v.Read(v.Def);
            v.Handle = ++this.lastHandle;
            this.Views.Add(v);
            this.Current = v;
            return v;
        }

        /// <summary>
        /// 属性値で要素を探す（無ければ null）
        /// </summary>
        public XmlElement Find(string element, string attribute, string value)
        {
            foreach (XmlElement e in this.Doc.DocumentElement.SelectNodes("//" + element))
            {
                if (e.GetAttribute(attribute) == value)
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// 名前またはハンドルでウィンドウをカレントにする（無ければ例外）
        /// </summary>
        public void Select(Predicate<View> match)
        {
            View v = this.Views.Find(match);
            if (v == null)
            {
                throw new ArgumentException("該当するウィンドウが開かれていません。");
            }
            this.Current = v;
        }

        /// <summary>
        /// カレントウィンドウを閉じる
        /// </summary>
        public void Close()
        {
            this.Views.Remove(this.CurrentView);
            this.Current = this.Views.Count > 0 ? this.Views[this.Views.Count - 1] : null;
        }
    }
}
