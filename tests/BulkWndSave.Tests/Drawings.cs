/*
 * Writes XML drawings that the Informatix.MGDS classes in this project read, each into a given
 * folder, and returns the path of the file to open. Plain builds a CAD drawing whose windows are
 * elements inside the file. Multi builds an @Multi database whose windows are separate .wnd files
 * under alias folders. Objects supplies runs of layer objects with consecutive link numbers.
 */
using System.Text;

namespace BulkWndSave.Tests
{
    /// <summary>
    /// テスト用の図面
    /// </summary>
    internal static class Drawings
    {
        /// <summary>
        /// 同じ縮尺のオブジェクトを count 個
        /// </summary>
        public static string Objects(int firstLink, int count, double scale)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                // For example, Objects(11, 3, 100) gives links 11, 12 and 13, all of type Line at
                // scale 100. The scale is formatted with the current culture; whole numbers like
                // those used here carry no decimal separator.
                sb.AppendFormat("<object link=\"{0}\" type=\"Line\" scale=\"{1}\"/>", firstLink + i, scale);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 平面図（4状態のフェーズ、開いていて現在の軸が保存値と異なる）と詳細図の図面
        /// </summary>
        public static string Plain(string folder)
        {
            return App.Write(folder, "plain.xml", "<drawing system=\"CAD\">"
                + "<layer link=\"1\" name=\"E\"><object link=\"14\" type=\"Assembly\" scale=\"50\" child=\"5\"/>" + Objects(11, 3, 100) + "</layer>"
                + "<layer link=\"2\" name=\"H\">" + Objects(200, 10, 20) + "</layer>"
                + "<layer link=\"3\" name=\"V\">" + Objects(300, 20, 20) + "</layer>"
                + "<layer link=\"4\" name=\"I\">" + Objects(400, 40, 20) + "</layer>"
                + "<layer link=\"5\" name=\"C\">" + Objects(500, 5, 10) + "</layer>"
                + "<window name=\"平面図\" scale=\"100\" unit=\"mm\" dec=\"2\">"
                + "<phase name=\"E\" layer=\"1\" state=\"EDITABLE\"/><phase name=\"H\" layer=\"2\" state=\"HITTABLE\"/>"
                + "<phase name=\"V\" layer=\"3\" state=\"VISIBLE\"/><phase name=\"I\" layer=\"4\" state=\"INVISIBLE\"/></window>"
                + "<window name=\"詳細図\" scale=\"20\" unit=\"Shaku\" dec=\"3\"><phase name=\"H\" layer=\"2\" state=\"EDITABLE\"/></window>"
                + "<view window=\"平面図\" scale=\"50\" unit=\"m\" dec=\"3\" current=\"true\"/></drawing>");
        }

        /// <summary>
        /// エイリアス A（サブフォルダも検索）と B（検索しない）を持つ @Multi データベース
        /// </summary>
        public static string Multi(string folder)
        {
            // Each .wnd file is a bare window element, and {0} to {2} take scale, unit and
            // decimals. Files 2.wnd and 4.wnd sit in sub folders.
            string wnd = "<window scale=\"{0}\" unit=\"{1}\" dec=\"{2}\"><phase name=\"E\" layer=\"1\" state=\"EDITABLE\"/></window>";
            App.Write(folder, "a/1.wnd", string.Format(wnd, 100, "mm", 2));
            App.Write(folder, "a/sub/2.wnd", string.Format(wnd, 50, "Imperial", 8));
            App.Write(folder, "b/3.wnd", string.Format(wnd, 10, "Ken", 4));
            App.Write(folder, "b/sub/4.wnd", string.Format(wnd, 10, "Ken", 4));
            // Because system is MDS, the view's relative window path a/1.wnd is resolved against
            // the folder of db.xml. The view opens with axes 200/cm/1.
            return App.Write(folder, "db.xml", "<drawing system=\"MDS\">"
                + "<alias name=\"A\" path=\"a\" expandable=\"true\"/><alias name=\"B\" path=\"b\" expandable=\"false\"/>"
                + "<layer link=\"1\" name=\"E\">" + Objects(11, 2, 100) + "</layer>"
                + "<view window=\"a/1.wnd\" scale=\"200\" unit=\"cm\" dec=\"1\" current=\"true\"/></drawing>");
        }
    }
}
