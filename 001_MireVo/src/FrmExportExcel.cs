/*
 * Lets the user choose which sections go into an Excel export of clash information for one object,
 * then passes those choices to HelpClashes.ExportToExcelInfoAboutObject. The four checkbox states
 * are restored from Config when the form opens and saved back when it closes. They are stored as
 * "Да" or "Нет" text under keys made of the form name plus a checkbox name.
 */
using System.Windows.Forms;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Clash;
using System.Data.SqlClient;
using Autodesk.Navisworks.Api.Interop;
using Autodesk.Navisworks.Api.Plugins;
using GARDELIX;

namespace MireVo
{
    public partial class FrmExportExcel : Form
    {
        string connectionString;
        string oldNameObject;
        public FrmExportExcel(string _connectionString, string _oldNameObject)
        {
            InitializeComponent();
            this.Location = HelpForms.Position();
            TR.TranslateForm(this);
            connectionString = _connectionString;
            oldNameObject = _oldNameObject;
            btnLoadClashes.Click += (sender, e) => ExportToExcel();
            Config Config = new Config("");
            // Any stored value other than exactly "Да" leaves the box unchecked. A missing key
            // falls back to "Да", so all four boxes start checked on first use.
            if (Config.Read(this.Name + "chbxStoryClash", "Да") == "Да") chbxStoryClash.Checked = true; else chbxStoryClash.Checked = false;
            if (Config.Read(this.Name + "chbxDoneInfo", "Да") == "Да") chbxDoneInfo.Checked = true; else chbxDoneInfo.Checked = false;
            // The key "chbxAccepteble" is spelled the same here and in FrmExportExcel_FormClosing;
            // changing only one side would lose the saved setting.
            if (Config.Read(this.Name + "chbxAccepteble", "Да") == "Да") chbxAcceptable.Checked = true; else chbxAcceptable.Checked = false;
            if (Config.Read(this.Name + "chbxResponsibleInfo", "Да") == "Да") chbxResponsibleInfo.Checked = true; else chbxResponsibleInfo.Checked = false;
        }
        private void ExportToExcel()
        {
            // The export uses the current checkbox states. Close then raises FormClosing, which
            // saves those same states.
            HelpClashes.ExportToExcelInfoAboutObject(connectionString, oldNameObject, chbxStoryClash.Checked, chbxDoneInfo.Checked, chbxAcceptable.Checked, chbxResponsibleInfo.Checked);
            Close();
        }
        private void FrmExportExcel_FormClosing(object sender, FormClosingEventArgs e)
        {
            Config Config = new Config("");
            if (chbxStoryClash.Checked) Config.Write(this.Name + "chbxStoryClash", "Да"); else Config.Write(this.Name + "chbxStoryClash", "Нет");
            if (chbxDoneInfo.Checked) Config.Write(this.Name + "chbxDoneInfo", "Да"); else Config.Write(this.Name + "chbxDoneInfo", "Нет");
            if (chbxAcceptable.Checked) Config.Write(this.Name + "chbxAccepteble", "Да"); else Config.Write(this.Name + "chbxAccepteble", "Нет");
            if (chbxResponsibleInfo.Checked) Config.Write(this.Name + "chbxResponsibleInfo", "Да"); else Config.Write(this.Name + "chbxResponsibleInfo", "Нет");
        }
    }
}
