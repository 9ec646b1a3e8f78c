/*
 * Shared Windows Forms helpers for the plug-in's windows: a saved window position, hover handlers
 * that swap a button's color or icon, opening links and the instruction PDF with the system's
 * default program, select-all for a checked list, and folder picking. HelpWorkExcel starts a
 * visible Excel workbook, and ProgressBarForm is a small, fixed-size window holding one progress
 * bar. The hover handlers cast sender to Button, so they fit only Button events.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GARDELIX;
using MireVo.Properties;

namespace MireVo
{
    /// <summary>
    /// Общие действия окон плагина.
    /// </summary>
    public static class HelpForms
    {
        /// <summary>
        /// Положение окна, сохраненное главным окном при закрытии.
        /// </summary>
        public static Point Position()
        {
            Config config = new Config("");
            // TryParse leaves 0 when the stored text is not a number, so a bad value puts that
            // coordinate at 0 rather than 100.
            int.TryParse(config.Read("X", "100"), out int x);
            int.TryParse(config.Read("Y", "100"), out int y);
            return new Point(x, y);
        }

        public static void btn_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).BackColor = Color.Gainsboro;
        }

        public static void btn_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Enter and Leave handlers come in pairs: Enter sets the colored icon and Leave sets the
        /// grey one, each as a new Bitmap copied from the resource.
        /// </summary>
        public static void btnYouTube_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).Image = new Bitmap(Resources.YouTube);
        }

        public static void btnYouTube_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).Image = new Bitmap(Resources.YouTube_Серый);
        }

        public static void btnGuide_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).Image = new Bitmap(Resources.BS_info_color_24);
        }

        public static void btnGuide_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).Image = new Bitmap(Resources.BS_info_grey_24);
        }

        public static void btnYouTube_Click(string link)
        {
            Open(link);
        }

        /// <summary>
        /// Открывает инструкцию плагина: файл "имя плагина.pdf" в папке DorriTia.
        /// </summary>
        public static void OpenInstruction(string namePlugin)
        {
            // The path is roaming AppData, then Constant.DorriTiaSubDir, then the name plus .pdf;
            // for namePlugin "MireVo" that is MireVo.pdf in that folder. Nothing here checks
            // whether the file exists.
            Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constant.DorriTiaSubDir, namePlugin + ".pdf"));
        }

        /// <summary>
        /// Открывает ссылку или файл программой по умолчанию; под Mono в Linux - через xdg-open.
        /// </summary>
        private static void Open(string target)
        {
            // The quotes keep a target that contains spaces as a single argument to xdg-open.
            if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + target + "\"");
            else Process.Start(target);
        }

        /// <summary>
        /// Отмечает или снимает отметку со всех пунктов списка вместе с флажком.
        /// </summary>
        public static void chbxSelectAll_CheckedChanged(CheckBox checkBox, CheckedListBox checkedListBox)
        {
            // Every item takes the checkbox's new state, and an empty list is left as it is.
            for (int i = 0; i < checkedListBox.Items.Count; i++)
                checkedListBox.SetItemChecked(i, checkBox.Checked);
        }

        public static void btnSelectFolder(TextBox textBox)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK) textBox.Text = dialog.SelectedPath;
            }
        }
    }

    /// <summary>
    /// Работа с Excel.
    /// </summary>
    public static class HelpWorkExcel
    {
        /// <summary>
        /// Запускает Excel и добавляет книгу; null, если Excel запустить не удалось.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.Workbook createDoc()
        {
            // Any failure, such as Excel not being installed, returns null, so callers must check
            // the result. Visible is set so the user sees the new workbook.
            try
            {
                Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                excel.Visible = true;
                return excel.Workbooks.Add(Type.Missing);
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Окно с полосой хода выгрузки.
    /// </summary>
    public class ProgressBarForm : Form
    {
        public NewProgressBar progressBar1;

        public ProgressBarForm(int minimum, int maximum)
        {
            // Minimum and maximum go straight to the bar, which fills the 400 by 30 client area.
            progressBar1 = new NewProgressBar { Minimum = minimum, Maximum = maximum, Dock = DockStyle.Fill };
            Controls.Add(progressBar1);
            ClientSize = new Size(400, 30);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            Text = TR.GT("Выгрузка коллизий");
        }
    }
}
