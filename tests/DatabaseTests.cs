/*
 * xUnit tests that drive the export window and its database forms against a live SQL Server as a
 * user would. Each test connects with a SQL login, seeds rows with parameterised SQL over the
 * form's own connection string, calls handlers by name, and then checks the last message and the
 * table contents. The tests use different object names, and every count filters on nameObject, so
 * one test's rows do not enter another's numbers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MireVo;
using Xunit;

public class DatabaseTests
{
    /// <summary>
    /// The order is used by position: in the delete test, {0,0,1,1,1,0} means the clash, done and
    /// stat tables lost the object's rows while the others kept theirs.
    /// </summary>
    static readonly string[] Tables = { DataBase.nameTableClash, DataBase.nameTableDone, DataBase.nameTableAcceptable, DataBase.nameTableJournal, DataBase.nameTableResponsible, DataBase.nameTableStat };

    /// <summary>The export window, connected as a user connects it.</summary>
    internal static FrmExportNavis Connected(string password = "secret")
    {
        Env.OpenSampleModel();
        // The value is split as host:port, so "db:1433" gives "db" and "1433"; a value without a
        // colon makes server[1] throw.
        string[] server = Env.SqlServer().Split(':');
        var form = new FrmExportNavis();
        Env.Get<TextBox>(form, "tbxNameServer").Text = server[0];
        Env.Get<TextBox>(form, "tbxPort").Text = server[1];
        Env.Get<TextBox>(form, "tbxUserName").Text = "sa";
        Env.Get<TextBox>(form, "tbxPassword").Text = password;
        form.chbxAuthWindows.Checked = false;
        form.rbtSQLServer.Checked = true;
        Env.Call(form, "btnConnect_Click", null, EventArgs.Empty);
        return form;
    }

    internal static List<object[]> Rows(FrmExportNavis form, string sql, params object[] values)
    {
        using (var connection = new SqlConnection(Env.Get<string>(form, "connectionString")))
        {
            connection.Open();
            var command = new SqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
            var rows = new List<object[]>();
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            return rows;
        }
    }

    /// <summary>
    /// The table name is joined into the text because identifiers cannot be parameters; COUNT
    /// returns one row, which is read at [0][0].
    /// </summary>
    static int Count(FrmExportNavis form, string table, string nameObject) =>
        Convert.ToInt32(Rows(form, "SELECT COUNT(*) FROM " + table + " WHERE nameObject = @p0", nameObject)[0][0]);

    static void InsertEverywhere(FrmExportNavis form, string nameObject)
    {
        foreach (string table in Tables) Rows(form, "INSERT INTO " + table + " (nameObject) VALUES (@p0)", nameObject);
    }

    internal static void LoadClashes(FrmExportNavis form, string nameObject, bool images = false)
    {
        var load = new FrmLoadClashes(Env.Get<string>(form, "connectionString"), nameObject);
        // Loading to the main table, clearing done clashes and the story option are always on;
        // images and the model name follow the images argument.
        load.chbxLoadToMain.Checked = load.chbxDeleteDoneClash.Checked = load.chbxStory.Checked = true;
        load.chbxExportImages.Checked = load.chbxExportNameModel.Checked = images;
        Env.Call(load, "LoadClashes");
    }

    [Fact]
    public void ConnectCreatesTheDatabaseAndListsTheObjects()
    {
        var form = Connected();
        Assert.Equal("Соединение с SQL сервером устанолено!", Env.Message);
        Assert.True(Env.Get<GroupBox>(form, "gbMain").Enabled);
        var tables = Rows(form, "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES").Select(r => (string)r[0]).ToList();
        Assert.All(Tables, t => Assert.Contains(t, tables));
        // Inserts "Дом" twice and "Школа" once, so the reconnect below checks that the object list
        // holds each name only once.
        Rows(form, "INSERT INTO " + DataBase.nameTableClash + " (nameObject) VALUES (@p0), (@p0), (@p1)", "Дом", "Школа");

        form = Connected();
        var objects = Env.Get<ComboBox>(form, "cbxObjects").Items.Cast<string>().ToList();
        Assert.Equal(1, objects.Count(o => o == "Дом"));
        Assert.Contains("Школа", objects);
    }

    [Fact]
    public void WrongPasswordOrWindowsLoginIsRefusedAndChangesNothing()
    {
        var form = Connected("wrong");
        Assert.Equal("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения", Env.Message);
        Assert.False(Env.Get<GroupBox>(form, "gbMain").Enabled);
        Assert.Empty(Env.Get<ComboBox>(form, "cbxObjects").Items);
        System.Windows.MessageBox.Show("");
        // Windows authentication is expected to fail as well on this server.
        form.chbxAuthWindows.Checked = true;
        Env.Call(form, "btnConnect_Click", null, EventArgs.Empty);
        Assert.Equal("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения", Env.Message);
        Assert.False(Env.Get<GroupBox>(form, "gbMain").Enabled);
    }

    [Fact]
    public void LoadReplacesTheObjectsClashesClearsDoneAndCountsTodayOnce()
    {
        var form = Connected();
        // The seeded rows show what the load does: the clash table's seeded row must be gone from
        // the four rows counted below, and the done table must end up empty.
        InsertEverywhere(form, "Загрузка");
        LoadClashes(form, "Загрузка", images: true);
        Assert.Equal("Информация о коллизиях была выгружена в базу данных!", Env.Message);

        var rows = Rows(form, "SELECT nameCheck, id1, id2, name1, status, point, model1, image FROM " + DataBase.nameTableClash + " WHERE nameObject = @p0", "Загрузка");
        Assert.Equal(4, rows.Count);
        Assert.DoesNotContain(rows, r => (string)r[4] == "Resolved");
        object[] first = rows.Single(r => (string)r[0] == "АР-ОВ" && (string)r[4] == "New");
        // point is expected as text with '.' as the decimal mark and ';' between coordinates, as
        // in "1.5;2;3.25".
        Assert.Equal(new object[] { "100101", "200201", "Стены", "1.5;2;3.25", "Тело > Стена 1 > Этаж 1 > АР.nwc > Проект.nwf" }, new[] { first[1], first[2], first[3], first[5], first[6] });
        // The first four bytes are the PNG file signature, so stored images are PNG.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, ((byte[])first[7]).Take(4));
        Assert.Equal(0, Count(form, DataBase.nameTableDone, "Загрузка"));

        LoadClashes(form, "Загрузка");
        // nameCheck IS NOT NULL leaves out the seeded stat row. After two loads on the same day,
        // each check still has exactly one row, dated today in dd.MM.yyyy format.
        var stat = Rows(form, "SELECT nameCheck, count, date FROM " + DataBase.nameTableStat + " WHERE nameObject = @p0 AND nameCheck IS NOT NULL ORDER BY nameCheck", "Загрузка");
        Assert.Equal(new[] { "АР-ВК:2", "АР-ОВ:2" }, stat.Select(r => r[0] + ":" + r[1]));
        Assert.All(stat, r => Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), r[2]));
        // Still four rows: a reload replaces the object's clash rows rather than adding to them.
        Assert.Equal(4, Count(form, DataBase.nameTableClash, "Загрузка"));

        // The first test's name now contains a slash, and both of its clash rows must still get a
        // non-empty image.
        Autodesk.Navisworks.Api.Application.ActiveDocument.GetClash().TestsData.Tests[0].DisplayName = "АР/ОВ";
        LoadClashes(form, "Загрузка", images: true);
        Assert.Equal(2, Rows(form, "SELECT image FROM " + DataBase.nameTableClash + " WHERE nameObject = @p0 AND nameCheck = @p1", "Загрузка", "АР/ОВ").Count(r => ((byte[])r[0]).Length > 0));
    }

    [Fact]
    public void AcceptablePairsAreLeftOutOfTheStatisticsInEitherIdOrderWhileFlaggedYes()
    {
        var form = Connected();
        // Inserts three pairs: two flagged Yes, the second of which has 100101 as id2 rather than
        // id1, and one flagged No.
        Rows(form, "INSERT INTO " + DataBase.nameTableAcceptable + " (nameObject, id1, id2, typeAcceptable) VALUES (@p0, @p1, @p2, 'Yes'), (@p0, @p3, @p1, 'Yes'), (@p0, @p4, @p2, 'No')",
            "Допустимые", "100101", "200201", "300301", "100102");
        LoadClashes(form, "Допустимые");
        var stat = Rows(form, "SELECT nameCheck, count FROM " + DataBase.nameTableStat + " WHERE nameObject = @p0 ORDER BY nameCheck", "Допустимые");
        // Each check counts 1 here, against 2 without acceptable pairs in the load test, while the
        // clash table keeps all four rows.
        Assert.Equal(new[] { "АР-ВК:1", "АР-ОВ:1" }, stat.Select(r => r[0] + ":" + r[1]));
        Assert.Equal(4, Count(form, DataBase.nameTableClash, "Допустимые"));
    }

    [Fact]
    public void DeleteRemovesOnlyTheObjectsRowsFromTheTickedTablesAndRemembersTheTicks()
    {
        var form = Connected();
        InsertEverywhere(form, "Удалить");
        InsertEverywhere(form, "Оставить");
        var delete = new FrmDeleteInformation(Env.Get<string>(form, "connectionString"), "Удалить");
        delete.Show();
        delete.chbxDeleteFromMain.Checked = delete.chbxStat.Checked = delete.chbxDoneInfo.Checked = true;
        delete.chbxStoryClashes.Checked = delete.chbxAcceptableInfo.Checked = delete.chbxResponsibleInfo.Checked = false;
        Env.Call(delete, "DeleteInformation");

        Assert.Equal("Коллизии по объекту Удалить были удалены из базы данных!", Env.Message);
        Assert.Equal(new[] { 0, 0, 1, 1, 1, 0 }, Tables.Select(t => Count(form, t, "Удалить")));
        Assert.All(Tables, t => Assert.Equal(1, Count(form, t, "Оставить")));
        // A new form for the same object must open with the ticks used in the delete above.
        var again = new FrmDeleteInformation(Env.Get<string>(form, "connectionString"), "Удалить");
        Assert.Equal(new[] { true, false, true, false, false, true },
            new[] { again.chbxDeleteFromMain, again.chbxStoryClashes, again.chbxDoneInfo, again.chbxAcceptableInfo, again.chbxResponsibleInfo, again.chbxStat }.Select(c => c.Checked));
    }

    [Fact]
    public void RenameMovesTheObjectsRowsInAllTablesAndTheListShowsTheNewName()
    {
        var form = Connected();
        InsertEverywhere(form, "Старое");
        var rename = new FrmRenameObject(Env.Get<string>(form, "connectionString"), "Старое");
        Env.Get<TextBox>(rename, "tbxNewName").Text = "Новое";
        Env.Call(rename, "btnLoadClashes_Click", null, EventArgs.Empty);

        Assert.Equal("Объект Новое был изменен в БД!", Env.Message);
        Assert.All(Tables, t => Assert.Equal(0, Count(form, t, "Старое")));
        Assert.All(Tables, t => Assert.Equal(1, Count(form, t, "Новое")));
        // The export form's list is refreshed by calling UpdateListObjects directly.
        Env.Call(form, "UpdateListObjects");
        var objects = Env.Get<ComboBox>(form, "cbxObjects").Items.Cast<string>().ToList();
        Assert.Contains("Новое", objects);
        Assert.DoesNotContain("Старое", objects);
    }

    [Fact]
    public void DatabaseJobsAskForAConnectionAndThenForAnObject()
    {
        Env.Language("RU");
        var form = new FrmExportNavis();
        // Each job must show the not-connected message on a fresh form, and the no-object message
        // once connected with empty object text.
        Action[] jobs = { () => Env.Call(form, "btnDelete_Click", null, EventArgs.Empty), () => Env.Call(form, "RenameObject"), () => Env.Call(form, "ExportToExcel") };
        foreach (var job in jobs)
        {
            // Clearing LastText before each job makes the assertion check that job's own message.
            System.Windows.MessageBox.Show("");
            job();
            Assert.Equal("Вы еще не подключились к серверу!", Env.Message);
        }
        form = Connected();
        Env.Get<ComboBox>(form, "cbxObjects").Text = "";
        foreach (var job in jobs)
        {
            System.Windows.MessageBox.Show("");
            job();
            Assert.Equal("Объект не выбран!", Env.Message);
        }
    }
}
