/*
 * Lists the clash tests of the active Navisworks document and the statuses found among their
 * results, then exports the checked subset to an XML file. The constructor reads every test once
 * and flattens its direct clash results into a cached list, which fills both list boxes and
 * restores saved settings from Config. The Готово button checks the inputs, filters the cached
 * results by checked test name and status, and builds one DorriTiaXMlClash per result, optionally
 * with a thumbnail and model names. It then serializes them as a DorriTiaXML. FormClosing writes
 * the same Config keys that the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Clash;
using Autodesk.Navisworks.Api.Interop;
using GARDELIX;
namespace MireVo
{
    public partial class FrmExportDorriTiaXML : Form
    {
        /// <summary>
        /// All tests of the document when the form was built; only their display names reach the
        /// list box.
        /// </summary>
        List<ClashTest> ListClashTests;
        /// <summary>
        /// Cached results, each paired with its test name and tolerance text. Filtering later
        /// matches on the name, so tests sharing a DisplayName are selected together.
        /// </summary>
        List<ClashResultInfo> ListClashResults;
        /// <summary>
        /// Document captured at construction; its ActiveView is used later to render thumbnails.
        /// </summary>
        Autodesk.Navisworks.Api.Document oDoc;
        public FrmExportDorriTiaXML()
        {
            InitializeComponent();

            Location = HelpForms.Position();
            TR.TranslateForm(this);
            //события
            chbxSelectAllSets.CheckedChanged += (sender, e) => HelpForms.chbxSelectAll_CheckedChanged(chbxSelectAllSets, chbxClashesSets);
            // Each "Выбрать все" box drives its own checked list through the shared HelpForms
            // handler.
            chbxSelectAllStatuses.CheckedChanged += (sender, e) => HelpForms.chbxSelectAll_CheckedChanged(chbxSelectAllStatuses, chbxStatuses);
            btnSelect.Click += (sender, e) => HelpForms.btnSelectFolder(tbxFolder);
            //заполнение данных
            //наборы проверок
            oDoc = Autodesk.Navisworks.Api.Application.ActiveDocument;
            DocumentClash ItemClash = oDoc.GetClash();
            DocumentClashTests DocClashTest = ItemClash.TestsData;
            ListClashTests = DocClashTest.Tests.Cast<ClashTest>().ToList();
            // Names are sorted alphabetically, so the list order need not match the order of
            // ListClashTests.
            List<string> ListNames = new List<string>(from x in ListClashTests
                                                       select x.DisplayName);
            ListNames.Sort();
            chbxClashesSets.Items.AddRange(ListNames.ToArray());

            //ищем коллизии
            ListClashResults = new List<ClashResultInfo>();
            // Only direct children that cast to ClashResult are collected; any other child is
            // skipped, so results nested under it never appear.
            foreach (ClashTest item in ListClashTests)
            {
                foreach (var item1 in item.Children)
                {
                    Autodesk.Navisworks.Api.Clash.ClashResult ClashResult = item1 as Autodesk.Navisworks.Api.Clash.ClashResult;
                    if (ClashResult == null) continue;
                    // Tolerance is frozen as text here and written to the XML unchanged.
                    ListClashResults.Add(new ClashResultInfo(item.DisplayName, ClashResult, item.Tolerance.ToString()));
                }
            }
            //заполняем список статусов
            List<string> ListStatuses = ListClashResults.Select(x => x.clashResult.Status.ToString()).Distinct().ToList();
            ListStatuses.Sort();
            chbxStatuses.Items.AddRange(ListStatuses.ToArray());
            // Set after both lists are filled, so the handlers wired above act on populated items.
            chbxSelectAllSets.Checked = true;
            chbxSelectAllStatuses.Checked = true;
            Config ini = new Config("");
            // The saved folder is restored only if it still exists; otherwise the box stays empty.
            string FrmExportDorriTiaXMLtbxFolder = ini.Read("FrmExportDorriTiaXMLtbxFolder","");
            if (System.IO.Directory.Exists(FrmExportDorriTiaXMLtbxFolder)) tbxFolder.Text = FrmExportDorriTiaXMLtbxFolder;
            tbxNameObject.Text = ini.Read("FrmExportDorriTiaXMLtbxNameObject","NewObject");
            // Checkboxes are stored as "Да"/"Нет"; any value other than "Да", including a missing
            // key, leaves the box unchecked.
            if (ini.Read("FrmExportDorriTiaXMLchbxExportImages", "Нет") == "Да") chbxExportImages.Checked = true;
            else chbxExportImages.Checked = false;
            if (ini.Read("FrmExportDorriTiaXMLchbxExportNameModel", "Нет") == "Да") chbxExportNameModel.Checked = true;
            else chbxExportNameModel.Checked = false;
        }
        /// <summary>
        /// Runs on every close, including the Close() after a successful export, so the last-used
        /// values persist.
        /// </summary>
        private void FrmExportDorriTiaXML_FormClosing(object sender, FormClosingEventArgs e)
        {
            Config ini = new Config("");
            ini.Write("FrmExportDorriTiaXMLtbxFolder", tbxFolder.Text);
            ini.Write("FrmExportDorriTiaXMLtbxNameObject", tbxNameObject.Text);
            if (chbxExportImages.Checked) ini.Write("FrmExportDorriTiaXMLchbxExportImages", "Да");
            else ini.Write("FrmExportDorriTiaXMLchbxExportImages", "Нет");
            if (chbxExportNameModel.Checked) ini.Write("FrmExportDorriTiaXMLchbxExportNameModel", "Да");
            else ini.Write("FrmExportDorriTiaXMLchbxExportNameModel", "Нет");
        }
        /// <summary>
        /// Each check below shows a message and returns before any file is touched.
        /// </summary>
        private void btnLoadClashes_Click(object sender, EventArgs e)
        {
            //проверки
            if (chbxClashesSets.CheckedItems.Count == 0)
            {
                System.Windows.MessageBox.Show(TR.GT ("Не была выбрана ни одна проверка!"));
                return;
            }
            //статусы
            if (chbxStatuses.CheckedItems.Count == 0)
            {
                System.Windows.MessageBox.Show(TR.GT ("Не был выбран ни один статус!"));
                return;
            }
            if (string.IsNullOrEmpty(tbxFolder.Text))
            {
                System.Windows.MessageBox.Show(TR.GT ("Не была указана папка для выгрузки отчета!"));
                return;
            }
            if (!System.IO.Directory.Exists(tbxFolder.Text))
            {
                System.Windows.MessageBox.Show(TR.GT ("Не существует директории " + tbxFolder.Text));
                return;
            }
            if (string.IsNullOrEmpty(tbxNameObject.Text))
            {
                System.Windows.MessageBox.Show(TR.GT ("Не было указано наименование объекта!"));
                return;
            }
            // The object name becomes the file name, e.g. folder "D:\Out" and name "NewObject"
            // give "D:\Out\NewObject.xml". An existing report is deleted first, and the export
            // aborts if that fails.
            string Path = tbxFolder.Text +"\\"+ tbxNameObject.Text + ".xml";
            if (System.IO.File.Exists(Path))
            {
                try
                {
                    System.IO.File.Delete(Path);
                }
                catch
                {
                    System.Windows.MessageBox.Show(TR.GT ("Не получается удалить предыдущий отчет!"));
                    return;
                }
            }
            // When images are enabled, the BSImages subfolder is created if needed and emptied.
            // Errors while clearing it are swallowed, so the export still runs.
            string PathImages = System.IO.Path.Combine(tbxFolder.Text, "BSImages");
            if (chbxExportImages.Checked)
            {
                if (!System.IO.Directory.Exists(PathImages)) System.IO.Directory.CreateDirectory(PathImages);
                //очищаем папку
                try
                {
                    string[] files = System.IO.Directory.GetFiles(PathImages);
                    foreach (string file in files)
                    {
                        System.IO.File.Delete(file);
                    }
                }
                catch
                {
                }
            }
            //получаем список выбранных наборов проверок
            List<string> ListSelectedSets = chbxClashesSets.CheckedItems.Cast<string>().ToList();
            List<string> ListSelectedStatuses = chbxStatuses.CheckedItems.Cast<string>().ToList();
            //делаем выборку по проверкам
            List<ClashResultInfo> ListResults = ListClashResults.Where(x => ListSelectedSets.Contains(x.nameCheck)).ToList();
            //фильтр по статусам
            ListResults = ListResults.Where(x => ListSelectedStatuses.Contains(x.clashResult.Status.ToString())).ToList();
            //формируем выгрузку
            List<DorriTiaXMlClash> ListDorriTiaXMlClash = new List<DorriTiaXMlClash>();
            // The bar runs from 0 to the filtered count. Results skipped at the null check below
            // do not advance it, so it can stop short of the maximum.
            ProgressBarForm pbf = new ProgressBarForm(0, ListResults.Count);
            int prValue = 0;
            pbf.Show();
            foreach (var item in ListResults)
            {
                ModelItem ModelItem1 = item.clashResult.Item1;
                ModelItem ModelItem2 = item.clashResult.Item2;
                // A result missing either model item is left out of the XML entirely.
                if (ModelItem1 == null || ModelItem2 == null) continue;
                string IdModelItem1 = HelpClashes.GetIDFromItem(ModelItem1);
                string IdModelItem2 = HelpClashes.GetIDFromItem(ModelItem2);
                string categoryModelItem1 = HelpClashes.GetCategoryFromItem(ModelItem1);
                string categoryModelItem2 = HelpClashes.GetCategoryFromItem(ModelItem2);
                Autodesk.Navisworks.Api.Point3D PointClash = item.clashResult.Center;
                string XToSave = Convert.ToString(PointClash.X);
                string YToSave = Convert.ToString(PointClash.Y);
                string ZToSave = Convert.ToString(PointClash.Z);
                // Coordinates are formatted with the current culture, e.g. X=1.5, Y=2, Z=3 gives
                // "1.5;2;3", or "1,5;2;3" where comma is the decimal separator.
                string coordinateClash = XToSave + ";" + YToSave + ";" + ZToSave;
                string statusClash = item.clashResult.Status.ToString();
                string distanceClash = item.clashResult.Distance.ToString();
                string toleranceClash = item.tolerance;
                string nameClash = item.clashResult.DisplayName;
                //выгружаем изображения
                string NameImages = "";
                //имена моделей
                string ModelName1 = "", ModelName2 = "";
                // With the option off, both names stay empty, but the list still carries two
                // entries.
                if (chbxExportNameModel.Checked)
                {
                    //ищем имена моделей
                    ModelName1 = HelpClashes.GetNameModel(ModelItem1, 2);
                    ModelName2 = HelpClashes.GetNameModel(ModelItem2, 2);
                }
                List<string> ListNameModels = new List<string>();
                ListNameModels.Add(ModelName1);
                ListNameModels.Add(ModelName2);
                if (chbxExportImages.Checked)
                {
                    // Makes this result the current clash issue so the view shows it before the
                    // thumbnail is taken. If that fails, the image captures whatever the view
                    // currently shows.
                    LcClCurrentIssue ClashResState = LcClCurrentIssue.GetInstance(Autodesk.Navisworks.Api.Application.MainDocument.State);
                    try
                    {
                        ClashResState.SetCurrentIssueFromSavedItem(item.clashResult, 0, false);
                        ClashResState.OnGotFocus();
                    }
                    catch
                    {

                    }
                    // The image is 500×500. NameImages stays empty when images are off, so the XML
                    // then refers to no file.
                    using (System.Drawing.Bitmap bm = oDoc.ActiveView.GenerateThumbnail(500, 500, 1))
                    {
                        // Test "Walls" with clash "Clash1" gives "BSImages\Walls_Clash1.png";
                        // results with the same test and clash names write to the same file.
                        // Characters not allowed in file names become "_".
                        NameImages = System.IO.Path.Combine(PathImages, string.Join("_", (item.nameCheck + "_" + item.clashResult.DisplayName).Split(System.IO.Path.GetInvalidFileNameChars())) + ".png");
                        bm.Save(NameImages);
                    }
                }
                // The two IDs and the two categories are passed in item order, matching ModelItem1
                // and ModelItem2.
                DorriTiaXMlClash ODorriTiaXMlClash = new DorriTiaXMlClash(new List<string> { IdModelItem1, IdModelItem2 }, new List<string> { categoryModelItem1, categoryModelItem2 }, coordinateClash, item.clashResult.Status.ToString(), item.nameCheck, distanceClash, toleranceClash, nameClash, NameImages, ListNameModels);
                ListDorriTiaXMlClash.Add(ODorriTiaXMlClash);
                prValue++;
                pbf.progressBar1.Value = prValue;
            }
            pbf.Close();
            //формируем выгрузку
            DorriTiaXML outDorriTiaXML = new DorriTiaXML(ListDorriTiaXMlClash);
            // FileMode.Create overwrites any file that appeared after the earlier delete.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DorriTiaXML));
            //записываем в файл
            using (var stream = new System.IO.FileStream(Path, System.IO.FileMode.Create))
            {
                xmlSerializer.Serialize(stream, outDorriTiaXML);
                stream.Close();
            }
            System.Windows.MessageBox.Show(TR.GT ("Отчет был выгружен в файл XML!"));
            // Closing raises FormClosing, which saves the current folder, object name and options.
            Close();
        }
    }
}
