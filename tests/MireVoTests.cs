using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Clash;
using GARDELIX;
using MireVo;
using Xunit;

public class MireVoTests
{
    static List<ClashResult> Results() =>
        Autodesk.Navisworks.Api.Application.ActiveDocument.GetClash().TestsData.Tests.Cast<ClashTest>().SelectMany(t => t.Children).Cast<ClashResult>().ToList();

    [Fact]
    public void IdsCategoriesAndModelNamesAreFoundOnTheirLevelsAndPairsMatchInEitherOrder()
    {
        Env.OpenSampleModel();
        ClashResult clash = Results()[0];
        Assert.Equal("100101", HelpClashes.GetIDFromItem(clash.Item1));
        Assert.Equal("Стены", HelpClashes.GetCategoryFromItem(clash.Item1));
        Assert.Equal("Воздуховоды", HelpClashes.GetCategoryFromItem(clash.Item2));
        Assert.Equal("Тело > Стена 1 > Этаж 1 > АР.nwc > Проект.nwf", HelpClashes.GetNameModel(clash.Item1, 2));
        ModelItem floor = clash.Item2.Parent.Parent;
        Assert.All(new[] { floor, floor.Parent, floor.Parent.Parent }, item => Assert.Equal("", HelpClashes.GetIDFromItem(item) + HelpClashes.GetCategoryFromItem(item)));
        var acceptable = new List<AcceptableClash> { new AcceptableClash("100101", "200201") };
        Assert.True(HelpClashes.IsClashAcceptable(acceptable, "200201", "100101"));
        Assert.True(HelpClashes.IsClashAcceptable(acceptable, "100101", "200201"));
        Assert.False(HelpClashes.IsClashAcceptable(acceptable, "100101", "300301"));
    }

    [Fact]
    public void XmlExportWritesTheChosenClashesWithImagesAndModelNames()
    {
        Env.OpenSampleModel();
        Autodesk.Navisworks.Api.Application.ActiveDocument.GetClash().TestsData.Tests[1].DisplayName = "АР/ВК";
        string folder = Env.NewFolder("xml");
        var form = new FrmExportDorriTiaXML();
        form.Show();
        form.tbxFolder.Text = folder;
        form.tbxNameObject.Text = "Объект1";
        form.chbxExportImages.Checked = true;
        form.chbxExportNameModel.Checked = true;
        Env.Call(form, "btnLoadClashes_Click", null, EventArgs.Empty);

        Assert.Equal("Отчет был выгружен в файл XML!", Env.Message);
        var clashes = XDocument.Load(Path.Combine(folder, "Объект1.xml")).Descendants("DorriTiaXMlClash").ToList();
        Assert.Equal(5, clashes.Count);
        XElement clash = clashes.Single(x => (string)x.Element("nameFile") == "АР-ОВ" && (string)x.Element("numberClashNwc") == "Конфликт2");
        Assert.Equal(new[] { "100102", "200201" }, clash.Element("ElementIds").Elements().Select(x => x.Value));
        Assert.Equal(new[] { "Стены несущие", "Воздуховоды" }, clash.Element("ElementCats").Elements().Select(x => x.Value));
        Assert.Equal("4;5;6|Active|-0.1|0.01", string.Join("|", new[] { "point", "status", "distance", "tolerance" }.Select(n => (string)clash.Element(n))));
        Assert.Equal("Тело > Стена 2 > Этаж 1 > АР.nwc > Проект.nwf", clash.Element("Models").Elements().First().Value);
        Assert.Equal(Path.Combine(folder, "BSImages", "АР-ОВ_Конфликт2.png"), (string)clash.Element("imagePath"));
        Assert.Equal(5, Directory.GetFiles(Path.Combine(folder, "BSImages"), "*.png").Length);
        Assert.True(File.Exists(Path.Combine(folder, "BSImages", "АР_ВК_Конфликт1.png")));

        var again = new FrmExportDorriTiaXML();
        Assert.Equal(folder, again.tbxFolder.Text);
        Assert.Equal("Объект1", again.tbxNameObject.Text);
    }

    [Fact]
    public void XmlExportAnswersEachMissingChoiceWithItsOwnMessage()
    {
        Env.OpenSampleModel();
        var form = new FrmExportDorriTiaXML();
        form.tbxFolder.Text = Env.NewFolder("checks");
        form.tbxNameObject.Text = "Объект";
        Action export = () => Env.Call(form, "btnLoadClashes_Click", null, EventArgs.Empty);

        form.chbxSelectAllSets.Checked = false;
        export();
        Assert.Equal("Не была выбрана ни одна проверка!", Env.Message);
        form.chbxClashesSets.SetItemChecked(0, true);
        form.chbxSelectAllStatuses.Checked = false;
        export();
        Assert.Equal("Не был выбран ни один статус!", Env.Message);
        form.chbxSelectAllStatuses.Checked = true;
        string folder = form.tbxFolder.Text;
        form.tbxFolder.Text = "";
        export();
        Assert.Equal("Не была указана папка для выгрузки отчета!", Env.Message);
        form.tbxFolder.Text = folder + "_нет";
        export();
        Assert.Equal("Не существует директории " + folder + "_нет", Env.Message);
        form.tbxFolder.Text = folder;
        form.tbxNameObject.Text = "";
        export();
        Assert.Equal("Не было указано наименование объекта!", Env.Message);
        Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public void ExportWindowKeepsItsSettingsAndPlaceBetweenRuns()
    {
        Env.Language("RU");
        var form = new FrmExportNavis();
        form.Show();
        Env.Get<TextBox>(form, "tbxNameServer").Text = "db.local";
        Env.Get<TextBox>(form, "tbxPort").Text = "1500";
        Env.Get<TextBox>(form, "tbxUserName").Text = "user1";
        Env.Get<TextBox>(form, "tbxPassword").Text = "pw1";
        form.chbxAuthWindows.Checked = true;
        form.rbtXMLDorriTia.Checked = true;
        form.Location = new Point(210, 120);
        form.Close();

        var again = new FrmExportNavis();
        Assert.Equal("db.local|1500|user1|pw1", string.Join("|", new[] { "tbxNameServer", "tbxPort", "tbxUserName", "tbxPassword" }.Select(n => Env.Get<TextBox>(again, n).Text)));
        Assert.True(again.chbxAuthWindows.Checked);
        Assert.True(again.rbtXMLDorriTia.Checked);
        Assert.True(again.btnExportBSXML.Enabled);
        Assert.False(Env.Get<GroupBox>(again, "gbSQL").Enabled);
        Assert.Equal(new Point(210, 120), again.Location);
        again.Show();
        again.rbtSQLServer.Checked = true;
        again.chbxAuthWindows.Checked = false;
        again.Close();
    }

    [Fact]
    public void WindowTextsAndMessagesFollowTheChosenLanguage()
    {
        string dictionary = Path.Combine(Env.DorriTia, "BimLang_EN.xml");
        File.WriteAllText(dictionary, "<document><item><key>Выгрузить коллизии</key><value>Export clashes</value></item>" +
            "<item><key>Соединить</key><value>Connect</value></item>" +
            "<item><key>Вы еще не подключились к серверу!</key><value>You are not connected yet!</value></item></document>");
        try
        {
            Env.Language("EN");
            var form = new FrmExportNavis();
            Assert.Equal("Export clashes", form.Text);
            Assert.Equal("Connect", form.btnConnect.Text);
            Env.Call(form, "ExportToExcel");
            Assert.Equal("You are not connected yet!", Env.Message);
            Env.Language("RU");
            form = new FrmExportNavis();
            Assert.Equal("Выгрузить коллизии", form.Text);
            Env.Call(form, "ExportToExcel");
            Assert.Equal("Вы еще не подключились к серверу!", Env.Message);
        }
        finally
        {
            File.Delete(dictionary);
            Env.Language("RU");
        }
    }

    [Fact]
    public void HelpButtonsOpenTheVideoLinkAndTheInstruction()
    {
        string opened = Path.Combine(Env.Temp, "opened.txt");
        string browser = Path.Combine(Env.Temp, "browser.sh");
        File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> '" + opened + "'\n");
        System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
        Environment.SetEnvironmentVariable("BROWSER", browser);
        File.WriteAllText(Path.Combine(Env.DorriTia, "Коллизии.pdf"), "");
        Env.Language("EN");
        var form = new FrmExportNavis();
        form.Show();
        Env.Get<Button>(form, "btnYouTube").PerformClick();
        Env.Get<Button>(form, "btnGuide").PerformClick();
        form.Close();
        Env.Language("RU");
        for (int i = 0; i < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); i++) System.Threading.Thread.Sleep(100);
        Assert.Equal(new[] { YouTubeLinks.collision[1], Path.Combine(Env.DorriTia, "Коллизии.pdf") }, File.ReadAllLines(opened));
    }

    [Fact]
    public void BatchImagesAreWrittenForEveryResultOfTheCurrentTest()
    {
        Env.OpenSampleModel();
        ClashCurrentIssue.CurrentTest = (ClashTest)Autodesk.Navisworks.Api.Application.ActiveDocument.GetClash().TestsData.Tests[1];
        ClashCurrentIssue.CurrentTest.DisplayName = "АР/ВК";
        string folder = Env.NewFolder("images");
        new ImageCreator().CreateImage(folder);
        Assert.Equal(new[] { "АР_ВК_Конфликт1.png", "АР_ВК_Конфликт2.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x));
        using (var image = Image.FromFile(Path.Combine(folder, "АР_ВК_Конфликт1.png"))) Assert.Equal(new Size(500, 500), image.Size);
    }

    [Fact]
    public void LogAppendsToTheDayFileAndDeletesOnlyOlderDays()
    {
        try { throw new InvalidOperationException("сбой выгрузки"); }
        catch (Exception ex) { Logs.Write(ex); }
        Logs.WriteT("запись в лог");
        string today = Logs.Filename;
        string text = File.ReadAllText(today);
        Assert.Contains("сбой выгрузки", text);
        Assert.Contains("запись в лог", text);
        string old = Path.Combine(Logs.PathToLog, "MireVo_" + DateTime.Today.AddDays(-10).ToString("dd.MM.yyyy") + ".log");
        string recent = Path.Combine(Logs.PathToLog, "MireVo_" + DateTime.Today.AddDays(-2).ToString("dd.MM.yyyy") + ".log");
        File.WriteAllText(old, "");
        File.WriteAllText(recent, "");
        Logs.Delete(5);
        Assert.False(File.Exists(old));
        Assert.True(File.Exists(recent));
        Assert.True(File.Exists(today));
        File.Delete(recent);
    }
}
