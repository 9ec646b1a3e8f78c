/*
 * Writes the clash results of the active Navisworks document into SQL tables for the object named
 * oldNameObject, and the checkboxes choose which steps run. LoadClashes opens the connection, then
 * checks the connection, the object name and that at least one test exists. It then runs its steps
 * in a fixed order: the main clash table upload, the delete helper on the done table, and per-test
 * counts in the statistics table. Checkbox states persist through Config in the constructor and
 * FrmLoadClashes_FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Clash;
using Autodesk.Navisworks.Api.Interop;
using Autodesk.Navisworks.Api.Plugins;
using GARDELIX;

namespace MireVo
{
    public partial class FrmLoadClashes : Form
    {
        string connectionString;
        string oldNameObject;
        public FrmLoadClashes(string _connectionString, string _oldNameObject)
        {
            InitializeComponent();
            this.Location = HelpForms.Position();
            TR.TranslateForm(this);
            btnLoadClashes.Click += (sender, e) => LoadClashes();
            connectionString = _connectionString;
            oldNameObject = _oldNameObject;
            Config Config = new Config("");
            if (Config.Read(this.Name + "chbxLoadToMain", "Да") == "Да") chbxLoadToMain.Checked = true; else chbxLoadToMain.Checked = false;
            if (Config.Read(this.Name + "chbxDeleteDoneClash", "Да") == "Да") chbxDeleteDoneClash.Checked = true; else chbxDeleteDoneClash.Checked = false;
            if (Config.Read(this.Name + "chbxStory", "Да") == "Да") chbxStory.Checked = true; else chbxStory.Checked = false;
            // Unlike the first three options, image and model-name export default to "Нет", so
            // they start unchecked until the user turns them on and the form saves that choice.
            if (Config.Read(this.Name + "chbxExportImages", "Нет") == "Да") chbxExportImages.Checked = true; else chbxExportImages.Checked = false;
            if (Config.Read(this.Name + "chbxExportNameModel", "Нет") == "Да") chbxExportNameModel.Checked = true; else chbxExportNameModel.Checked = false;
        }

        private void LoadClashes()
        {
            // The checks below run in the order connection, object name, tests. Each failing check
            // shows a message and returns before any table is touched, and the using declaration
            // disposes the connection on those returns.
            int error = 0;
            // The helper reports a failed connection by setting error to 1.
            using SqlConnection conn = DataBase.OpenConnectDB(connectionString, ref error);
            if (error == 1)
            {
                System.Windows.MessageBox.Show(TR.GT("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения"));
                return;
            }
            if (string.IsNullOrEmpty(oldNameObject))
            {
                System.Windows.MessageBox.Show(TR.GT("Необходимо ввести имя объекта!"));
                return;
            }
            Document doc = Autodesk.Navisworks.Api.Application.ActiveDocument;
            DocumentClash ClashPlugin = doc.GetClash();
            DocumentClashTests tests = ClashPlugin.TestsData;
            if (tests.Tests.Count == 0)
            {
                System.Windows.MessageBox.Show(TR.GT("В модели Navisworks нет ни одной проверки!"));
                return;
            }
            // Acceptable clashes are loaded up front but are only consulted by the statistics
            // count below; the main table insert does not filter on them.
            List<AcceptableClash> acceptableClashes = HelpClashes.GetAllAcceptableClashes(oldNameObject, conn);
            // Day.month.four-digit-year text, stored as the date of every row inserted in this
            // run.
            var dateNow = DateTime.Now.ToString("dd.MM.yyyy");
            if (chbxLoadToMain.Checked)
            {
                // The progress maximum is the number of children across all tests, including any
                // that the loop later skips.
                ProgressBarForm _progressBarForm = new ProgressBarForm(0, tests.Tests.Cast<ClashTest>().Select(x => x.Children.Count).Sum());
                int i = 0;
                _progressBarForm.Show();
                // Runs before the insert loop, so anything it removes for this object from the
                // main clash table is gone before the new rows are written.
                HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableClash);
                foreach (ClashTest test in tests.Tests)
                {
                    string displayname = test.DisplayName;
                    foreach (SavedItem savedClash in test.Children)
                    {
                        ClashResult clash = savedClash as ClashResult;
                        // Children that are not ClashResult instances are skipped and do not
                        // advance the progress bar.
                        if (clash == null) continue;
                        ModelItem item1 = clash.Item1;
                        ModelItem item2 = clash.Item2;
                        if (item2 == null || item1 == null) continue;
                        string id1 = HelpClashes.GetIDFromItem(item1);
                        string id2 = HelpClashes.GetIDFromItem(item2);
                        string path = "";
                        byte[] byt = new byte[] { };
                        if (chbxExportImages.Checked)
                        {
                            // To capture an image, the clash is made the current issue through
                            // LcClCurrentIssue so that the active view shows it. A 500 by 500
                            // thumbnail is then generated from that view.
                            LcClCurrentIssue lcClCurrentIssue = LcClCurrentIssue.GetInstance(Autodesk.Navisworks.Api.Application.MainDocument.State);
                            lcClCurrentIssue.SetCurrentIssueFromSavedItem(clash, 0, false);
                            lcClCurrentIssue.OnGotFocus();
                            using (var bitmap = doc.ActiveView.GenerateThumbnail(500, 500, 1.0))                            {
                                string tempPath = Path.GetTempPath();
                                // Characters not allowed in file names become "_". The temporary
                                // file is deleted once its bytes are read.
                                path = Path.Combine(tempPath, string.Join("_", (displayname + "_" + savedClash.DisplayName).Split(Path.GetInvalidFileNameChars())) + ".png");
                                bitmap.Save(path);
                                byt = File.ReadAllBytes(path);
                                File.Delete(path);
                            }
                        }
                        // Resolved clashes are skipped only after the thumbnail step, so with
                        // images on they are still brought into view, but no row is written for
                        // them.
                        if (clash.Status == ClashResultStatus.Resolved) continue;
                        string name1 = HelpClashes.GetCategoryFromItem(item1);
                        string name2 = HelpClashes.GetCategoryFromItem(item2);
                        Point3D coord = clash.Center;
                        string x = System.Convert.ToString(coord.X);
                        string y = System.Convert.ToString(coord.Y);
                        string z = System.Convert.ToString(coord.Z);
                        // Coordinates are joined with ";" using Convert.ToString under the current
                        // culture. A centre at 1.5, 2, 0 becomes "1.5;2;0", or "1,5;2;0" where the
                        // comma is the decimal separator.
                        string point = x + ";" + y + ";" + z;
                        string status = clash.Status.ToString();
                        Double dist = clash.Distance;
                        string tolerance = test.Tolerance.ToString();
                        string navisName = savedClash.DisplayName;
                        string model1 = "";
                        string model2 = "";
                        if (chbxExportNameModel.Checked)
                        {                            
                            // Model names are filled only when the option is on; otherwise empty
                            // strings are stored.
                            model1 = HelpClashes.GetNameModel(item1, 2);
                            model2 = HelpClashes.GetNameModel(item2, 2);
                        }
                        // The table name is concatenated from DataBase.nameTableClash, while every
                        // value goes in as a parameter. The image parameter receives an empty byte
                        // array when image export is off.
                        using (SqlCommand cmd = new SqlCommand("INSERT INTO ["+DataBase.nameTableClash+"] " +
                                                               "(nameObject, nameCheck, id1, name1, id2, name2, status, point, date, distance, tolerance, nameNavis, image,model1,model2) VALUES " +
                                                               "(@nameObject, @nameCheck, @id1, @name1, @id2, @name2, @status, @point, @date, @distance, @tolerance, @nameNavis, @image, @model1, @model2)"
                                                               , conn))
                        {
                            cmd.Parameters.AddWithValue("@nameObject", oldNameObject);
                            cmd.Parameters.AddWithValue("@nameCheck", displayname);
                            cmd.Parameters.AddWithValue("@id1", id1);
                            cmd.Parameters.AddWithValue("@name1", name1);
                            cmd.Parameters.AddWithValue("@id2", id2);
                            cmd.Parameters.AddWithValue("@name2", name2);
                            cmd.Parameters.AddWithValue("@status", status);
                            cmd.Parameters.AddWithValue("@point", point);
                            cmd.Parameters.AddWithValue("@date", dateNow);
                            cmd.Parameters.AddWithValue("@distance", dist);
                            cmd.Parameters.AddWithValue("@tolerance", tolerance);
                            cmd.Parameters.AddWithValue("@nameNavis", navisName);
                            cmd.Parameters.AddWithValue("@image", byt ?? (object)DBNull.Value);
                            cmd.Parameters.AddWithValue("@model1", model1);
                            cmd.Parameters.AddWithValue("@model2", model2);
                            // A result other than one affected row shows a message, but the loop
                            // goes on with the next clash.
                            if (cmd.ExecuteNonQuery() != 1) System.Windows.MessageBox.Show("Произошла ошибка!");
                        }
                        // i grows only for clashes that reached the insert, so the bar ends below
                        // its maximum when any children were skipped.
                        i++;
                        _progressBarForm.progressBar1.Value = i;
                    }
                }
                _progressBarForm.Close();
            }
            // Runs whether or not the main upload ran, with the same object name against the done
            // table.
            if (chbxDeleteDoneClash.Checked) HelpClashes.DeleteOldClashes(oldNameObject, conn, DataBase.nameTableDone);

            if (chbxStory.Checked)
            {
                string todayDate = DateTime.Now.ToString("dd.MM.yyyy");
                // Today's rows for this object are deleted first, so a second run on the same day
                // leaves one row per test instead of duplicates.
                SqlCommand CmdDel = new SqlCommand("DELETE " + DataBase.nameTableStat + " WHERE nameObject = @nameObject AND date = @date", conn);
                CmdDel.Parameters.AddWithValue("@nameObject", oldNameObject);
                CmdDel.Parameters.AddWithValue("@date", todayDate);
                CmdDel.ExecuteNonQuery();

                foreach (ClashTest test in tests.Tests)
                {
                    // Each test gets one row. Its count leaves out non-result children, results
                    // with a missing item, acceptable id pairs and resolved clashes; for example,
                    // 10 results with 2 resolved and 1 other acceptable pair give 7.
                    int count1 = 0;
                    string displayname = test.DisplayName;
                    foreach (SavedItem savedClash in test.Children)
                    {
                        ClashResult clash = savedClash as ClashResult;
                        if (clash == null) continue;
                        ModelItem item1 = clash.Item1;
                        ModelItem item2 = clash.Item2;
                        if (item2 == null || item1 == null) continue;
                        string id1 = HelpClashes.GetIDFromItem(item1);
                        string id2 = HelpClashes.GetIDFromItem(item2);
                        if (HelpClashes.IsClashAcceptable(acceptableClashes, id1, id2)) continue;
                        if (clash.Status == ClashResultStatus.Resolved) continue;
                        count1 = count1 + 1;
                    }
                    SqlCommand Cmd = new SqlCommand("INSERT INTO ["+DataBase.nameTableStat+"](nameObject,nameCheck,date,count)" +
                "VALUES(@nameObject,@nameCheck,@date,@count)", conn);
                    Cmd.Parameters.AddWithValue("@nameObject", oldNameObject);
                    Cmd.Parameters.AddWithValue("@nameCheck", displayname);
                    Cmd.Parameters.AddWithValue("@date", todayDate);
                    // The count is sent as text rather than as a number.
                    Cmd.Parameters.AddWithValue("@count", count1.ToString());
                    if (Cmd.ExecuteNonQuery() != 1) System.Windows.MessageBox.Show(TR.GT("Произошла ошибка!"));
                }
            }
            // The connection is closed explicitly on the success path; the using declaration
            // disposes it as well when the method returns.
            DataBase.CloseConnectDB(conn);
            // This message appears whatever options were checked, even when no step ran.
            System.Windows.MessageBox.Show(TR.GT("Информация о коллизиях была выгружена в базу данных!"));
            Close();
        }

        private void FrmLoadClashes_FormClosing(object sender, FormClosingEventArgs e)
        {
            Config Config = new Config("");
            // Saves all five states as "Да" or "Нет" under the form name plus the checkbox name,
            // which are the keys the constructor reads.
            if (chbxLoadToMain.Checked) Config.Write(this.Name + "chbxLoadToMain", "Да"); else Config.Write(this.Name + "chbxLoadToMain", "Нет");
            if (chbxDeleteDoneClash.Checked) Config.Write(this.Name + "chbxDeleteDoneClash", "Да"); else Config.Write(this.Name + "chbxDeleteDoneClash", "Нет");
            if (chbxStory.Checked) Config.Write(this.Name + "chbxStory", "Да"); else Config.Write(this.Name + "chbxStory", "Нет");
            if (chbxExportImages.Checked) Config.Write(this.Name + "chbxExportImages", "Да"); else Config.Write(this.Name + "chbxExportImages", "Нет");
            if (chbxExportNameModel.Checked) Config.Write(this.Name + "chbxExportNameModel", "Да"); else Config.Write(this.Name + "chbxExportNameModel", "Нет");
        }
    }
}
