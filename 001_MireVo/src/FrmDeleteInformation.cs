/*
 * Lets the user choose which tables to clear of records for one object, then deletes them over a
 * SQL connection. The constructor restores each checkbox from stored settings and wires the button
 * to DeleteInformation. DeleteInformation opens the connection and calls
 * HelpClashes.DeleteOldClashes once per ticked box, each with its matching table name. It then
 * reports and closes the form. Closing, by any route, writes the ticks back so the next dialog
 * opens with the same choices.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Plugins;
using Application = Autodesk.Navisworks.Api.Application;


using Microsoft.Win32;
using Environment = System.Environment;
using File = System.IO.File;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;

using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Binary;
using MireVo.Properties;
using System.Security.Cryptography;
using XmlDocument = System.Xml.XmlDocument;
using XmlAttribute = System.Xml.XmlAttribute;
using Microsoft.Win32.SafeHandles;

namespace MireVo
{
    public partial class FrmDeleteInformation : Form
    {
        string connectionString = "";
        /// <summary>
        /// The object name used by every deletion call and shown in the final message.
        /// </summary>
        string oldNameObject = "";
        public FrmDeleteInformation(string _connectionString, string _oldNameObject)
        {
            InitializeComponent();
            Location = HelpForms.Position();
            TR.TranslateForm(this);
            this.connectionString = _connectionString;
            this.oldNameObject = _oldNameObject;
            // The handler ignores sender and event args; every click runs a full deletion pass.
            btnLoadClashes.Click += (sender, e) => DeleteInformation();
            GARDELIX.Config c = new GARDELIX.Config("");
            // Only a stored value of exactly "Да" ticks a box; any other string leaves it
            // unticked. This key is the only one read with "Да" as its second argument; the rest
            // pass "Нет".
            if (c.Read("FrmDeleteInformationchbxDeleteFromMain", "Да") == "Да") chbxDeleteFromMain.Checked = true; else chbxDeleteFromMain.Checked = false;
            if (c.Read("FrmDeleteInformationchbxStoryClashes", "Нет") == "Да") chbxStoryClashes.Checked = true; else chbxStoryClashes.Checked = false;
            if (c.Read("FrmDeleteInformationchbxDoneInfo", "Нет") == "Да") chbxDoneInfo.Checked = true; else chbxDoneInfo.Checked = false;
            if (c.Read("FrmDeleteInformationchbxAcceptableInfo", "Нет") == "Да") chbxAcceptableInfo.Checked = true; else chbxAcceptableInfo.Checked = false;
            if (c.Read("FrmDeleteInformationchbxResponsibleInfo", "Нет") == "Да") chbxResponsibleInfo.Checked = true; else chbxResponsibleInfo.Checked = false;
            if (c.Read("FrmDeleteInformationchbxStat", "Нет") == "Да") chbxStat.Checked = true; else chbxStat.Checked = false;
        }

        private void DeleteInformation()
        {
            int error = 0;
            SqlConnection conn = DataBase.OpenConnectDB(connectionString, ref error);
            // OpenConnectDB sets error to 1 when it cannot connect. The dialog then stays open with
            // its ticks, so the user can retry.
            if (error == 1)
            {
                MessageBox.Show(TR.GT("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения"));
            }
            else
            {
                // The checks run in a fixed order that differs from the on-screen order: main
                // table, acceptable, done, journal, responsible, statistics. All of them share one
                // connection.
                if (chbxDeleteFromMain.Checked) HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableClash);
                if (chbxAcceptableInfo.Checked) HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableAcceptable);
                if (chbxDoneInfo.Checked) HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableDone);
                if (chbxStoryClashes.Checked) HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableJournal);
                if (chbxResponsibleInfo.Checked) HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableResponsible);
                if (chbxStat.Checked) HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableStat);
                // This message appears even when no box is ticked and nothing was deleted.
                MessageBox.Show(TR.GT("Коллизии по объекту ")+ oldNameObject + TR.GT(" были удалены из базы данных!"));
                DataBase.CloseConnectDB(conn);
                // Close raises FormClosing, so the current ticks are saved before the form goes
                // away.
                this.Close();
            }
        }

        private void FrmDeleteInformation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each key written here must match, character for character, the key read in the
            // constructor. A mismatch means that setting would never restore.
            GARDELIX.Config c = new GARDELIX.Config("");
            if (chbxDeleteFromMain.Checked) c.Write("FrmDeleteInformationchbxDeleteFromMain", "Да"); else c.Write("FrmDeleteInformationchbxDeleteFromMain", "Нет");
            if (chbxStoryClashes.Checked) c.Write("FrmDeleteInformationchbxStoryClashes", "Да"); else c.Write("FrmDeleteInformationchbxStoryClashes", "Нет");
            if (chbxDoneInfo.Checked) c.Write("FrmDeleteInformationchbxDoneInfo", "Да"); else c.Write("FrmDeleteInformationchbxDoneInfo", "Нет");
            if (chbxAcceptableInfo.Checked) c.Write("FrmDeleteInformationchbxAcceptableInfo", "Да"); else c.Write("FrmDeleteInformationchbxAcceptableInfo", "Нет");
            if (chbxResponsibleInfo.Checked) c.Write("FrmDeleteInformationchbxResponsibleInfo", "Да"); else c.Write("FrmDeleteInformationchbxResponsibleInfo", "Нет");
            if (chbxStat.Checked) c.Write("FrmDeleteInformationchbxStat", "Да"); else c.Write("FrmDeleteInformationchbxStat", "Нет");
        }
    }
}
