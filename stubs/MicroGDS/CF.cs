// MicroGDS のスタンドイン：@Multi データベース（XML ファイル）を読む CF API
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Informatix.MGDS
{
    /// <summary>
    /// MicroGDS の CF API
    /// </summary>
    public static class CF
    {
        private static Dictionary<int, string> databases = new Dictionary<int, string>();
        private static List<Cursor> queries = new List<Cursor>();

        public static void Initialise()
        {
            queries.Clear();
        }

        public static void Shutdown()
        {
            databases.Clear();
            queries.Clear();
        }

        public static int DBOpen(string path)
        {
            int id = databases.Count + 1;
            databases[id] = Path.GetFullPath(path);
            return id;
        }

        public static void DBClose(int id)
        {
            databases.Remove(id);
        }

        public static void DBMakeAbsolute(int id, string path, out string absolute)
        {
            absolute = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(databases[id]), path));
        }

        /// <summary>
        /// データベースの要素を辿るカーソルを開く（-1：失敗）
        /// </summary>
        private static int Open(int id, string element)
        {
            if (!databases.ContainsKey(id))
            {
                return -1;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(databases[id]);
            queries.Add(new Cursor(doc.DocumentElement.SelectNodes(element)));
            return queries.Count - 1;
        }

        // ---- レイヤー ----
        public static int QLayerOpen(int id, bool flag, string layerFilter, string typeFilter)
        {
            return Open(id, "layer");
        }

        public static int QLinkOpen(int id, bool flag)
        {
            return Open(id, "layer/object");
        }

        public static bool QLayerMoveFirst(int entry)
        {
            return queries[entry].MoveFirst();
        }

        public static bool QLayerMoveLast(int entry)
        {
            return queries[entry].MoveLast();
        }

        public static bool QLayerMoveNext(int entry)
        {
            return queries[entry].MoveNext();
        }

        public static void QLayerGetName(int entry, ref string name)
        {
            name = queries[entry].Item.GetAttribute("name");
        }

        public static void QLayerGetLinkNumber(int entry, out int link)
        {
            link = int.Parse(queries[entry].Item.GetAttribute("link"), CultureInfo.InvariantCulture);
        }

        // ---- エイリアス ----
        public static int QAliasOpen(int id, bool flag, string filter, AliasName form)
        {
            return Open(id, "alias");
        }

        public static bool QAliasMoveFirst(int entry)
        {
            return queries[entry].MoveFirst();
        }

        public static bool QAliasMoveLast(int entry)
        {
            return queries[entry].MoveLast();
        }

        public static bool QAliasMoveNext(int entry)
        {
            return queries[entry].MoveNext();
        }

        public static void QAliasGetName(int entry, ref string name)
        {
            name = queries[entry].Item.GetAttribute("name");
        }

        public static void QAliasGetPath(int entry, ref string path)
        {
            path = queries[entry].Item.GetAttribute("path");
        }

        public static void QAliasGetExpandable(int entry, ref bool expandable)
        {
            expandable = queries[entry].Item.GetAttribute("expandable") == "true";
        }
    }
}
