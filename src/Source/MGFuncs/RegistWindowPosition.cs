/*
 * Saves a Windows Forms window's position, size and maximized state under a per-user registry key
 * and puts them back later. The constructor fixes the key path, StoreSize writes five values
 * there, and RestoreSize reads them, doing nothing until StoreSize has run once for the same name.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Informatix.MgFuncs
{
    /// <summary>
    /// 画面位置・サイズの記録/復元クラス（カレントユーザーのレジストリに保存）
    /// </summary>
    public class RegistWindowPosition
    {
        /// <summary>
        /// 対象フォーム
        /// </summary>
        private Form targetForm;

        /// <summary>
        /// 記録先のレジストリキー名
        /// </summary>
        private string keyName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="newForm">対象フォーム</param>
        /// <param name="newName">記録名</param>
        public RegistWindowPosition(Form newForm, string newName)
        {
            this.targetForm = newForm;
            // With a name of "Main", the key is Software\Informatix\<product name>\Main, so each
            // name keeps its own record.
            this.keyName = @"Software\Informatix\" + Application.ProductName + @"\" + newName;
        }

        /// <summary>
        /// 画面位置・サイズの記録
        /// </summary>
        public void StoreSize()
        {
            // When maximized or minimized, Bounds is not the normal-state rectangle, so
            // RestoreBounds is saved instead.
            Rectangle bounds = this.targetForm.WindowState == FormWindowState.Normal ? this.targetForm.Bounds : this.targetForm.RestoreBounds;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(this.keyName))
            {
                key.SetValue("Left", bounds.Left);
                key.SetValue("Top", bounds.Top);
                key.SetValue("Width", bounds.Width);
                key.SetValue("Height", bounds.Height);
                // A minimized window is stored as 0, so it comes back in the normal state.
                key.SetValue("Maximized", this.targetForm.WindowState == FormWindowState.Maximized ? 1 : 0);
            }
        }

        /// <summary>
        /// 画面位置・サイズの復元（未記録の場合は何もしない）
        /// </summary>
        public void RestoreSize()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(this.keyName))
            {
                // Width serves as the marker that values were stored.
                if (key == null || key.GetValue("Width") == null)
                {
                    return;
                }
                // Setting Bounds before maximizing keeps this rectangle as the size the window
                // returns to when un-maximized.
                this.targetForm.Bounds = new Rectangle((int)key.GetValue("Left"), (int)key.GetValue("Top"), (int)key.GetValue("Width"), (int)key.GetValue("Height"));
                if ((int)key.GetValue("Maximized") == 1)
                {
                    this.targetForm.WindowState = FormWindowState.Maximized;
                }
            }
        }
    }
}
