using System.Linq;
using MireVo;
using Microsoft.Office.Interop.Excel;
using Xunit;

public class ExcelTests
{
    /// <summary>Loads the sample clashes for the object and writes a review history for the pair 100102-200201.</summary>
    static FrmExportNavis ObjectWithHistory(string nameObject)
    {
        var form = DatabaseTests.Connected();
        DatabaseTests.LoadClashes(form, nameObject);
        DatabaseTests.Rows(form, "INSERT INTO " + DataBase.nameTableJournal + " (nameObject, id1, id2, date, nameUser, comment, typeStory) VALUES " +
            "(@p0, '100102', '200201', '01.02.2026', 'Иванов', 'Проверить', 'comment'), (@p0, '200201', '100102', '02.02.2026', 'Петров', 'Yes', 'done')", nameObject);
        DatabaseTests.Rows(form, "INSERT INTO " + DataBase.nameTableDone + " (nameObject, id1, id2, date, nameUser, typeDone) VALUES (@p0, '200201', '100102', '02.02.2026', 'Петров', 'Yes')", nameObject);
        DatabaseTests.Rows(form, "INSERT INTO " + DataBase.nameTableAcceptable + " (nameObject, id1, id2, date, nameUser, typeAcceptable, comment) VALUES (@p0, '100102', '200201', '03.02.2026', 'Иванов', 'No', 'Нужен обход')", nameObject);
        DatabaseTests.Rows(form, "INSERT INTO " + DataBase.nameTableResponsible + " (nameObject, id1, id2, date, nameUser, responsible) VALUES (@p0, '200201', '100102', '04.02.2026', 'Иванов', 'Сидоров')", nameObject);
        return form;
    }

    static Worksheet Export(FrmExportNavis form, string nameObject, bool story, bool done, bool acceptable, bool responsible)
    {
        var export = new FrmExportExcel(Env.Get<string>(form, "connectionString"), nameObject);
        export.chbxStoryClash.Checked = story;
        export.chbxDoneInfo.Checked = done;
        export.chbxAcceptable.Checked = acceptable;
        export.chbxResponsibleInfo.Checked = responsible;
        Env.Call(export, "ExportToExcel");
        Worksheet sheet = Application.Started.Last().Workbooks.List.Single().Sheets.List.Single();
        Assert.Equal("Коллизии", sheet.Name);
        return sheet;
    }

    static string[] Row(Worksheet sheet, int row) =>
        Enumerable.Range(1, sheet.Cells.Values.Keys.Max(k => k.Item2)).Select(c => sheet.Cells[row, c]?.ToString()).ToArray();

    static int RowOf(Worksheet sheet, string id1, string id2) =>
        Enumerable.Range(2, 4).Single(r => (string)sheet.Cells[r, 3] == id1 && (string)sheet.Cells[r, 5] == id2);

    [Fact]
    public void ExcelSheetListsTheObjectsClashesWithTheirReviewHistory()
    {
        var sheet = Export(ObjectWithHistory("Эксель"), "Эксель", true, true, true, true);
        Assert.Equal(new[] { "Номер", "Наименование проверки", "Id1", "Наименование1", "Id2", "Наименование2", "Статус", "История коллизии",
            "Обработана", "Описание обработки", "Допустимая", "Описание допустимой", "Ответственный", "Описание назначения" }, Row(sheet, 1));
        Assert.Null(sheet.Cells[6, 1]);
        Assert.Equal(new[] { "1", "2", "3", "4" }, Enumerable.Range(2, 4).Select(r => sheet.Cells[r, 1].ToString()));
        Assert.Equal(new[] { "АР-ОВ", "100102", "Стены несущие", "200201", "Воздуховоды", "Active",
            "01.02.2026 Иванов оставил(а) комментарий: Проверить\r\n02.02.2026 Петров отметил(а) коллизию обработанной",
            "+", "02.02.2026 Петров: Поставил(а) галочку, что обработал коллизию",
            "-", "03.02.2026 Иванов: Снял(а) галочку об обработке коллизии Комментарий:Нужен обход",
            "Сидоров", "04.02.2026 Иванов: Назначил(а) ответственным за коллизию Сидоров" }, Row(sheet, RowOf(sheet, "100102", "200201")).Skip(1));
        Assert.Equal(new[] { null, "-", "", "-", "", "-", "" }, Row(sheet, RowOf(sheet, "100101", "200201")).Skip(7));
        Assert.Equal("@", ((Column)sheet.Columns[3, null]).NumberFormat);
        Assert.Equal(70, ((Column)sheet.Columns[8, null]).ColumnWidth);
    }

    [Fact]
    public void ExcelColumnsCloseUpWhenOptionsAreOff()
    {
        var sheet = Export(ObjectWithHistory("Эксель2"), "Эксель2", false, true, false, true);
        Assert.Equal(new[] { "Статус", "Обработана", "Описание обработки", "Ответственный", "Описание назначения" }, Row(sheet, 1).Skip(6));
        Assert.Equal(new[] { "Active", "+", "02.02.2026 Петров: Поставил(а) галочку, что обработал коллизию", "Сидоров", "04.02.2026 Иванов: Назначил(а) ответственным за коллизию Сидоров" },
            Row(sheet, RowOf(sheet, "100102", "200201")).Skip(6));
    }
}
