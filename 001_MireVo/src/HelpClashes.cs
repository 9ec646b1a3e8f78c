/*
 * Helpers for a Navisworks plugin that read identifiers from model items, load clash review data
 * from SQL Server and export it to an Excel sheet. GetIDFromItem and GetCategoryFromItem search a
 * model item and up to three of its ancestors for a property, and GetNameModel builds either a
 * source file name or a tree path for an item. GetAllAcceptableClashes loads the pairs marked
 * acceptable, and IsClashAcceptable then tests a clash against that list.
 * ExportToExcelInfoAboutObject calls GetClashFromSQL and GetWorkSharingInfos, each of which opens
 * its own connection, then joins every clash to its review history through GetInfoByTwoIds and
 * writes one row per clash. Every query is scoped by the nameObject column, and a clash is
 * identified by an unordered pair of element ids, so (A, B) and (B, A) are treated as the same
 * clash.
 */
using Autodesk.Navisworks.Api;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Excel;

namespace MireVo
{
    /// <summary>
    /// Stateless static helpers; nothing is cached between calls, so each database method reads
    /// fresh data on every call.
    /// </summary>
    public static class HelpClashes
    {
        /// <summary>
        /// Returns the "Id" property of the first level that has one, checking the item itself,
        /// then its parent, grandparent and great-grandparent, so the value nearest the item wins;
        /// returns an empty string when none of the four levels has it.
        /// </summary>
        public static string GetIDFromItem(ModelItem item)
        {
            string id = "";
            if (id == "")
            {
                // Only categories whose display name equals the TR.GT result for the object label
                // are searched; the inner break stops at the first "Id" property and the outer
                // break stops once a non-empty id is found.
                foreach (PropertyCategory elem_category in item.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == "Id")
                            {
                                // The value's text form carries a type prefix that is stripped, so
                                // "Int32:12345" becomes "12345"; an Id whose text is empty after
                                // stripping counts as not found and the search goes on.
                                id = cat_property.Value.ToString().Replace("Int32:", "");
                                break;
                            }
                        }
                        if (id != "")
                        {
                            break;
                        }
                    }
                }
            }
            // Each ancestor level runs only while nothing has been found yet, and the
            // null-conditional chain stops the walk at the root of the model tree.
            if (id == "" && item.Parent != null)
            {
                foreach (PropertyCategory elem_category in item.Parent.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == "Id")
                            {
                                id = cat_property.Value.ToString().Replace("Int32:", "");
                                break;
                            }
                        }
                        if (id != "")
                        {
                            break;
                        }
                    }
                }
            }
            // The same search one level higher, reached only when neither the item nor its parent
            // carried an Id.
            if (id == "" && item.Parent?.Parent != null)
            {
                foreach (PropertyCategory elem_category in item.Parent.Parent.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == "Id")
                            {
                                id = cat_property.Value.ToString().Replace("Int32:", "");
                                break;
                            }
                        }
                        if (id != "")
                        {
                            break;
                        }
                    }
                }
            }
            // The fourth and last level searched; deeper ancestors are never examined, so an Id
            // placed higher in the tree is not found.
            if (id == "" && item.Parent?.Parent?.Parent != null)
            {
                foreach (PropertyCategory elem_category in item.Parent.Parent.Parent.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == "Id")
                            {
                                id = cat_property.Value.ToString().Replace("Int32:", "");
                                break;
                            }
                        }
                        if (id != "")
                        {
                            break;
                        }
                    }
                }
            }
            // Callers get "" rather than null when no level matched, which lets them compare ids
            // directly against the acceptable list.
            return id;
        }

        /// <summary>
        /// Same four-level upward search as GetIDFromItem, but it looks for the category property
        /// and reads it with ToDisplayString, so no type prefix has to be removed.
        /// </summary>
        public static string GetCategoryFromItem(ModelItem item)
        {
            string category = "";
            if (category == "")
            {
                foreach (PropertyCategory elem_category in item.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == TR.GT("Категория"))
                            {
                                // The display string is kept as it is; an empty display value is
                                // treated as not found and the search continues to the next
                                // category or level.
                                category = cat_property.Value.ToDisplayString();
                                break;
                            }
                        }

                        if (category != "")
                        {
                            break;
                        }

                    }
                }
            }

            // The parent level is checked only if the item itself gave no category.
            if (category == "" && item.Parent != null)
            {
                foreach (PropertyCategory elem_category in item.Parent.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == TR.GT("Категория"))
                            {
                                category = cat_property.Value.ToDisplayString();
                                break;
                            }
                        }

                        if (category != "")
                        {
                            break;
                        }

                    }
                }
            }

            if (category == "" && item.Parent?.Parent != null)
            {
                foreach (PropertyCategory elem_category in item.Parent.Parent.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == TR.GT("Категория"))
                            {
                                category = cat_property.Value.ToDisplayString();
                                break;
                            }
                        }

                        if (category != "")
                        {
                            break;
                        }

                    }
                }
            }

            if (category == "" && item.Parent?.Parent?.Parent != null)
            {
                foreach (PropertyCategory elem_category in item.Parent.Parent.Parent.PropertyCategories)
                {
                    if (elem_category.DisplayName == TR.GT("Объект"))
                    {
                        foreach (DataProperty cat_property in elem_category.Properties)
                        {
                            if (cat_property.DisplayName == TR.GT("Категория"))
                            {
                                category = cat_property.Value.ToDisplayString();
                                break;
                            }
                        }

                        if (category != "")
                        {
                            break;
                        }

                    }
                }
            }
            // Returns "" when none of the item, parent, grandparent or great-grandparent has the
            // property.
            return category;
        }

        //метод получения всех допустимых коллизий из базы данных
        public static List<AcceptableClash> GetAllAcceptableClashes(string nameObject, SqlConnection sqlcon)
        {
            // The result is built in memory; a name with no acceptable rows yields an empty list,
            // not null.
            List<AcceptableClash> ListClashes = new List<AcceptableClash>();
            string safeNameObject = (nameObject ?? "").Replace("'", "''");
            // The name is embedded as an N'' literal, so each single quote is doubled above. For
            // example O'Neil becomes O''Neil. Only pairs still flagged "Yes" count as acceptable.
            List<string> Listid1 = DataBase.GetListFromDB("SELECT id1 FROM " + DataBase.nameTableAcceptable + " WHERE nameObject = N'" + safeNameObject + "' AND typeAcceptable = 'Yes' ORDER BY id1, id2", sqlcon, 0);
            // id1 and id2 come from two separate queries and are paired by index. Both queries
            // sort by id1, id2, so they return the same rows in the same order.
            List<string> Listid2 = DataBase.GetListFromDB("SELECT id2 FROM " + DataBase.nameTableAcceptable + " WHERE nameObject = N'" + safeNameObject + "' AND typeAcceptable = 'Yes' ORDER BY id1, id2", sqlcon, 0);

            // The loop runs over Listid1's count and indexes Listid2 at the same position, so it
            // relies on the two queries returning the same number of rows.
            for (int i = 0; i < Listid1.Count; i++)
            {
                string id1 = Listid1[i];
                string id2 = Listid2[i];
                ListClashes.Add(new AcceptableClash(id1, id2));
            }
            return ListClashes;
        }

        //метод проверки коллизии на допустимую
        public static bool IsClashAcceptable(List<AcceptableClash> ListAcceptableClashes, string id1, string id2)
        {
            // The pair matches in either order, so a stored (A, B) also accepts a clash reported
            // as (B, A); any number of matches above zero gives true.
            int countClashes = ListAcceptableClashes.Where(x => (x.id1 == id1 && x.id2 == id2) || (x.id1 == id2 && x.id2 == id1)).Count();
            if (countClashes != 0) return true;
            return false;
        }

        //метод удаления всех коллизий из таблицы
        /// <param name="nameObject">указанный объект для коллизий</param>
        /// <param name="sqlcon">подключение к таблице SQL</param>
        public static void DeleteOldClashes(string nameObject, SqlConnection sqlcon, string nameTable)
        {
            // The table name is concatenated into the command text while the object name is passed
            // as a parameter; the command runs on the caller's connection, which has to be open
            // already.
            SqlCommand cmd = new SqlCommand("DELETE " + nameTable + " WHERE nameObject = @nameObject", sqlcon);
            // A null object name is sent as an empty string, so it deletes the rows whose
            // nameObject is empty rather than matching nothing.
            cmd.Parameters.AddWithValue("@nameObject", nameObject ?? "");
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one worksheet: a header row, then one row per clash; the four flags each add
        /// optional column groups, and the header loop and the row loop must add those groups in
        /// the same order for the cells to line up.
        /// </summary>
        public static void ExportToExcelInfoAboutObject(string connectionString, string nameObject, bool exportStory, bool exportDone, bool exportAcceptable, bool exportResponsible)
        {
            // When no workbook can be created, the user sees a message and nothing else runs, so
            // no database query is made.
            Workbook workBook = HelpWorkExcel.createDoc();
            if (workBook == null)
            {
                System.Windows.Forms.MessageBox.Show(TR.GT("Не удалось создать документ Excel!"));
                return;
            }

            // The sheet added here becomes the active sheet, which is why ActiveSheet is used to
            // reach it on the next line.
            workBook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            Worksheet curSheet = workBook.ActiveSheet as Worksheet;

            curSheet.Name = TR.GT("Коллизии");
            int error = 0;
            // currentColumn is advanced after every header cell so the optional groups fall after
            // the seven fixed columns; for example, with only exportDone set, columns 8 and 9 hold
            // the processed flag and its description.
            int currentColumn = 1;
            curSheet.Cells[1, currentColumn] = TR.GT("Номер");
            ProcessColumnExcel(curSheet, currentColumn, 5);
            currentColumn++;
            curSheet.Cells[1, currentColumn] = TR.GT("Наименование проверки");
            ProcessColumnExcel(curSheet, currentColumn, 30);
            currentColumn++;
            curSheet.Cells[1, currentColumn] = TR.GT("Id1");
            ProcessColumnExcel(curSheet, currentColumn, 10);
            currentColumn++;
            curSheet.Cells[1, currentColumn] = TR.GT("Наименование1");
            ProcessColumnExcel(curSheet, currentColumn, 30);
            currentColumn++;
            curSheet.Cells[1, currentColumn] = TR.GT("Id2");
            ProcessColumnExcel(curSheet, currentColumn, 10);
            currentColumn++;
            curSheet.Cells[1, currentColumn] = TR.GT("Наименование2");
            ProcessColumnExcel(curSheet, currentColumn, 30);
            currentColumn++;
            curSheet.Cells[1, currentColumn] = TR.GT("Статус");
            ProcessColumnExcel(curSheet, currentColumn, 10);
            currentColumn++;
            // The history group adds one column, while the processed, acceptable and responsible
            // groups add two columns each.
            if (exportStory)
            {
                curSheet.Cells[1, currentColumn] = TR.GT("История коллизии");
                ProcessColumnExcel(curSheet, currentColumn, 70);
                currentColumn++;
            }
            if (exportDone)
            {
                curSheet.Cells[1, currentColumn] = TR.GT("Обработана");
                ProcessColumnExcel(curSheet, currentColumn, 10);
                currentColumn++;
                curSheet.Cells[1, currentColumn] = TR.GT("Описание обработки");
                ProcessColumnExcel(curSheet, currentColumn, 50);
                currentColumn++;
            }

            if (exportAcceptable)
            {
                curSheet.Cells[1, currentColumn] = TR.GT("Допустимая");
                ProcessColumnExcel(curSheet, currentColumn, 10);
                currentColumn++;
                curSheet.Cells[1, currentColumn] = TR.GT("Описание допустимой");
                ProcessColumnExcel(curSheet, currentColumn, 50);
                currentColumn++;
            }

            if (exportResponsible)
            {
                curSheet.Cells[1, currentColumn] = TR.GT("Ответственный");
                ProcessColumnExcel(curSheet, currentColumn, 20);
                currentColumn++;
                curSheet.Cells[1, currentColumn] = TR.GT("Описание назначения");
                ProcessColumnExcel(curSheet, currentColumn, 50);
                currentColumn++;
            }

            // Both loads report a connection failure through the same error variable and show
            // their own message, returning an empty result in that case.
            List<DorriTiaXMlClash> ListDorriTiaXMlClashs = GetClashFromSQL(connectionString, ref error, nameObject);
            WorkSharingInfos workSharingInfos = GetWorkSharingInfos(connectionString, ref error, nameObject);

            // Data starts on row 2 under the header, and number is the running row number shown in
            // the first column.
            int currentString = 2;
            int number = 1;
            foreach (DorriTiaXMlClash clash in ListDorriTiaXMlClashs)
            {
                currentColumn = 1;
                // Finds the review record for this clash in either id order; a null result means
                // the pair has no journal entries, and the optional columns then fall back to "-"
                // or blank.
                WorkSharingInfo info = GetInfoByTwoIds(workSharingInfos, clash.ElementIds[0], clash.ElementIds[1]);
                curSheet.Cells[currentString, currentColumn] = number;
                currentColumn++;
                curSheet.Cells[currentString, currentColumn] = clash.nameFile;
                currentColumn++;
                curSheet.Cells[currentString, currentColumn] = clash.ElementIds[0];
                currentColumn++;
                curSheet.Cells[currentString, currentColumn] = clash.ElementCats[0];
                currentColumn++;
                curSheet.Cells[currentString, currentColumn] = clash.ElementIds[1];
                currentColumn++;
                curSheet.Cells[currentString, currentColumn] = clash.ElementCats[1];
                currentColumn++;
                curSheet.Cells[currentString, currentColumn] = clash.status;
                currentColumn++;
                // When the pair has no record the history cell stays blank, but the column index
                // is still advanced below so later groups stay aligned.
                if (exportStory)
                {
                    if (info != null)
                    {
                        // Builds one line per journal entry in the order the entries were read and
                        // joins them with CRLF, so the whole history sits inside a single cell.
                        string story = "";
                        foreach (Story elem in info.ListStory)
                        {
                            string txtStory = "";
                            if (elem.typeStory == TypeStory.comment) txtStory = TR.GT(" оставил(а) комментарий");
                            if (elem.typeStory == TypeStory.done)
                            {
                                if (elem.comment == "Yes") txtStory = TR.GT(" отметил(а) коллизию обработанной"); else txtStory = TR.GT(" отметил(а) коллизию НЕобработанной");
                            }
                            if (elem.typeStory == TypeStory.acceptable)
                            {
                                if (elem.comment == "Yes") txtStory = TR.GT(" отметил(а) коллизию допустимой"); else txtStory = TR.GT(" отметил(а) коллизию НЕдопустимой");
                            }

                            string elemStory = "";
                            // Comment entries add the comment text after the phrase, responsible
                            // entries show only the stored text after the user, and done or
                            // acceptable entries show only the phrase chosen from whether the
                            // comment equals "Yes".
                            if (elem.typeStory == TypeStory.comment) elemStory = elem.data + " " + elem.nameuser + txtStory + ": " + elem.comment;
                            else if (elem.typeStory == TypeStory.responsible) elemStory = elem.data + " " + elem.nameuser + ": " + elem.comment;
                            else elemStory = elem.data + " " + elem.nameuser + txtStory;

                            // The separator is placed only between entries, so the cell has no
                            // leading line break.
                            if (string.IsNullOrEmpty(story)) story = elemStory; else story = story + "\r\n" + elemStory;
                        }
                        curSheet.Cells[currentString, currentColumn] = story;
                    }
                    currentColumn++;
                }

                if (exportDone)
                {
                    // A record marked Yes shows "+", and any other stored value shows "-" followed
                    // by a dated description of who set or cleared the flag.
                    if ((info != null) && (info.done != null))
                    {
                        if (info.done.typeDone == TypeDone.Yes) curSheet.Cells[currentString, currentColumn] = "+";
                        else curSheet.Cells[currentString, currentColumn] = "-";
                        currentColumn++;
                        string story = "";
                        if (info.done.typeDone == TypeDone.Yes) story = info.done.data + " " + info.done.nameuser + ": " + TR.GT("Поставил(а) галочку, что обработал коллизию");
                        else story = info.done.data + " " + info.done.nameuser + ": " + TR.GT("Снял(а) галочку об обработке коллизии");
                        curSheet.Cells[currentString, currentColumn] = story;
                        currentColumn++;
                    }
                    else
                    {
                        // No record at all is written as "-" with an empty description, the same
                        // mark as an explicit No.
                        curSheet.Cells[currentString, currentColumn] = "-";
                        currentColumn++;
                        curSheet.Cells[currentString, currentColumn] = "";
                        currentColumn++;
                    }
                }

                if (exportAcceptable)
                {
                    if ((info != null) && (info.acceptable != null))
                    {
                        // The acceptable group follows the same "+" or "-" pattern and appends the
                        // stored comment to the description.
                        if (info.acceptable.typeAcceptable == TypeAcceptable.Yes) curSheet.Cells[currentString, currentColumn] = "+";
                        else curSheet.Cells[currentString, currentColumn] = "-";
                        currentColumn++;
                        string story = "";
                        if (info.acceptable.typeAcceptable == TypeAcceptable.Yes) story = info.acceptable.data + " " + info.acceptable.nameuser + ": " + TR.GT("Поставил(а) галочку, что коллизия допустимая") + TR.GT(" Комментарий:") + info.acceptable.comment;
                        else story = info.acceptable.data + " " + info.acceptable.nameuser + ": " + TR.GT("Снял(а) галочку об обработке коллизии") + TR.GT(" Комментарий:") + info.acceptable.comment;
                        curSheet.Cells[currentString, currentColumn] = story;
                        currentColumn++;
                    }
                    else
                    {
                        curSheet.Cells[currentString, currentColumn] = "-";
                        currentColumn++;
                        curSheet.Cells[currentString, currentColumn] = "";
                        currentColumn++;
                    }
                }

                if (exportResponsible)
                {
                    // The responsible group writes the assigned person and a dated line naming who
                    // made the assignment; with no record it writes "-" and a blank cell.
                    if ((info != null) && (info.responsible != null))
                    {
                        curSheet.Cells[currentString, currentColumn] = info.responsible.responsible;
                        currentColumn++;
                        string story = info.responsible.data + " " + info.responsible.nameuser + ": " + TR.GT("Назначил(а) ответственным за коллизию ") + info.responsible.responsible;
                        curSheet.Cells[currentString, currentColumn] = story;
                        currentColumn++;
                    }
                    else
                    {
                        curSheet.Cells[currentString, currentColumn] = "-";
                        currentColumn++;
                        curSheet.Cells[currentString, currentColumn] = "";
                        currentColumn++;
                    }
                }

                // Moves to the next sheet row and the next row number; every clash gets a row
                // whether or not it has review data.
                currentString++;
                number++;
            }
        }

        /// <summary>
        /// Loads every clash stored for the object into DorriTiaXMlClash items, each with exactly
        /// two ids and two names, so callers may index ElementIds and ElementCats at 0 and 1.
        /// </summary>
        public static List<DorriTiaXMlClash> GetClashFromSQL(string connectionString, ref int error, string nameObject)
        {
            List<DorriTiaXMlClash> ListClashes = new List<DorriTiaXMlClash>();
            // The catalog is appended directly, so connectionString has to end with a ';', for
            // example "Data Source=srv;Integrated Security=True;" plus "Initial Catalog=X;".
            string conn2 = connectionString + "Initial Catalog=" + DataBase.nameDBClash + ";";
            var myConnection2 = DataBase.OpenConnectDB(conn2, ref error);
            // A value of 1 marks a failed connection; the user gets a message and receives an
            // empty list rather than an exception.
            if (error == 1)
            {
                System.Windows.MessageBox.Show(TR.GT("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения"));
                return ListClashes;
            }

            // The object name is passed as a parameter, and the order of the selected columns
            // fixes the ordinals read below.
            SqlDataAdapter da = new SqlDataAdapter("SELECT id1, name1, id2, name2, status, point, date, distance, tolerance, nameCheck FROM " + DataBase.nameTableClash + " WHERE nameObject = @nameObject", myConnection2);
            da.SelectCommand.Parameters.AddWithValue("@nameObject", nameObject ?? "");
            DataSet ds = new DataSet();
            da.Fill(ds);
            // Each column is read by ordinal as a string, so the columns must be text types; a
            // NULL in the database becomes a null string.
            var id1 = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(0)).ToList();
            var name1 = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(1)).ToList();
            var id2 = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(2)).ToList();
            var name2 = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(3)).ToList();
            var status = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(4)).ToList();
            var point = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(5)).ToList();
            var date = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(6)).ToList();
            var distance = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(7)).ToList();
            var tolerance = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(8)).ToList();
            var nameCheck = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(9)).ToList();
            // The connection is closed once all values are in memory, before the clash objects are
            // built.
            DataBase.CloseConnectDB(myConnection2);

            string decSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // The i-th values of each list come from the same data row, so they belong to the same
            // clash.
            for (int i = 0; i < id1.Count; i++)
            {
                DorriTiaXMlClash clash = new DorriTiaXMlClash();
                clash.ElementIds.Add(id1[i]);
                clash.ElementIds.Add(id2[i]);
                clash.ElementCats.Add(name1[i]);
                clash.ElementCats.Add(name2[i]);
                clash.status = status[i];
                clash.nameFile = nameCheck[i];

                ListClashes.Add(clash);
            }
            return ListClashes;
        }

        /// <summary>
        /// Builds one review record per id pair from four tables: the journal supplies the history,
        /// and the done, acceptable and responsible tables supply the latest flags. All four
        /// queries share a single connection.
        /// </summary>
        public static WorkSharingInfos GetWorkSharingInfos(string connectionString, ref int error, string nameObject)
        {
            WorkSharingInfos workSharingInfos = new WorkSharingInfos();
            List<WorkSharingInfo> ListWorkSharingInfo = new List<WorkSharingInfo>();
            string conn2 = connectionString + "Initial Catalog=" + DataBase.nameDBClash + ";";
            var myConnection2 = DataBase.OpenConnectDB(conn2, ref error);
            if (error == 1)
            {
                System.Windows.MessageBox.Show(TR.GT("Не удалось подключиться к SQL серверу! Проверьте все настройки для подключения"));
                return workSharingInfos;
            }

            // Journal rows become the Story entries; their order here is the order the history
            // lines are written to the sheet.
            SqlDataAdapter da = new SqlDataAdapter("SELECT id1, id2, date, nameUser, comment, typeStory FROM " + DataBase.nameTableJournal + " WHERE nameObject = @nameObject", myConnection2);
            da.SelectCommand.Parameters.AddWithValue("@nameObject", nameObject ?? "");
            DataSet ds = new DataSet();
            da.Fill(ds);
            var list_id1 = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(0)).ToList();
            var list_id2 = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(1)).ToList();
            var list_date = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(2)).ToList();
            var list_nameuser = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(3)).ToList();
            var list_comment = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(4)).ToList();
            var list_typeStory = ds.Tables[0].AsEnumerable().Select(n => n.Field<string>(5)).ToList();

            // Processed flags: the text "Yes" maps to TypeDone.Yes, and every other value, null
            // included, maps to No.
            SqlDataAdapter da2 = new SqlDataAdapter("SELECT id1, id2, date, nameUser, typeDone FROM " + DataBase.nameTableDone + " WHERE nameObject = @nameObject", myConnection2);
            da2.SelectCommand.Parameters.AddWithValue("@nameObject", nameObject ?? "");
            DataSet ds2 = new DataSet();
            da2.Fill(ds2);
            var list_id1_done = ds2.Tables[0].AsEnumerable().Select(n => n.Field<string>(0)).ToList();
            var list_id2_done = ds2.Tables[0].AsEnumerable().Select(n => n.Field<string>(1)).ToList();
            var list_date_done = ds2.Tables[0].AsEnumerable().Select(n => n.Field<string>(2)).ToList();
            var list_nameuser_done = ds2.Tables[0].AsEnumerable().Select(n => n.Field<string>(3)).ToList();
            var list_typeDone = ds2.Tables[0].AsEnumerable().Select(n => n.Field<string>(4)).ToList();
            List<Done> ListDone = new List<Done>();
            for (int i = 0; i < list_id1_done.Count; i++)
            {
                string id1_i = list_id1_done[i];
                string id2_i = list_id2_done[i];
                string date_i = list_date_done[i];
                string nameuser_i = list_nameuser_done[i];
                string typeDone_i = list_typeDone[i];

                // Defaulting to No means an unexpected or missing value never reads as processed.
                TypeDone typeDone = TypeDone.No;
                if (typeDone_i == "Yes") typeDone = TypeDone.Yes;

                ListDone.Add(new Done(date_i, nameuser_i, typeDone, id1_i, id2_i));
            }

            // Acceptable flags with their comments, mapped the same way: only "Yes" becomes
            // TypeAcceptable.Yes.
            SqlDataAdapter da3 = new SqlDataAdapter("SELECT id1, id2, date, nameUser, typeAcceptable, comment FROM " + DataBase.nameTableAcceptable + " WHERE nameObject = @nameObject", myConnection2);
            da3.SelectCommand.Parameters.AddWithValue("@nameObject", nameObject ?? "");
            DataSet ds3 = new DataSet();
            da3.Fill(ds3);
            var list_id1_accept = ds3.Tables[0].AsEnumerable().Select(n => n.Field<string>(0)).ToList();
            var list_id2_accept = ds3.Tables[0].AsEnumerable().Select(n => n.Field<string>(1)).ToList();
            var list_date_accept = ds3.Tables[0].AsEnumerable().Select(n => n.Field<string>(2)).ToList();
            var list_nameuser_accept = ds3.Tables[0].AsEnumerable().Select(n => n.Field<string>(3)).ToList();
            var list_typeAcceptable_accept = ds3.Tables[0].AsEnumerable().Select(n => n.Field<string>(4)).ToList();
            var list_comment_accept = ds3.Tables[0].AsEnumerable().Select(n => n.Field<string>(5)).ToList();
            List<Acceptable> ListAcceptable = new List<Acceptable>();
            for (int i = 0; i < list_id1_accept.Count; i++)
            {
                string id1_i = list_id1_accept[i];
                string id2_i = list_id2_accept[i];
                string date_i = list_date_accept[i];
                string nameuser_i = list_nameuser_accept[i];
                string typeAcceptable_i = list_typeAcceptable_accept[i];
                string comment_i = list_comment_accept[i];

                TypeAcceptable typeAcceptable = TypeAcceptable.No;
                if (typeAcceptable_i == "Yes") typeAcceptable = TypeAcceptable.Yes;

                ListAcceptable.Add(new Acceptable(date_i, nameuser_i, typeAcceptable, comment_i, id1_i, id2_i));
            }

            // Responsible assignments keep the assigned person's name as plain text.
            SqlDataAdapter da4 = new SqlDataAdapter("SELECT id1, id2, date, nameUser, responsible FROM " + DataBase.nameTableResponsible + " WHERE nameObject = @nameObject", myConnection2);
            da4.SelectCommand.Parameters.AddWithValue("@nameObject", nameObject ?? "");
            DataSet ds4 = new DataSet();
            da4.Fill(ds4);
            var list_id1_responsible = ds4.Tables[0].AsEnumerable().Select(n => n.Field<string>(0)).ToList();
            var list_id2_responsible = ds4.Tables[0].AsEnumerable().Select(n => n.Field<string>(1)).ToList();
            var list_date_responsible = ds4.Tables[0].AsEnumerable().Select(n => n.Field<string>(2)).ToList();
            var list_nameuser_responsible = ds4.Tables[0].AsEnumerable().Select(n => n.Field<string>(3)).ToList();
            var list_responsible_responsible = ds4.Tables[0].AsEnumerable().Select(n => n.Field<string>(4)).ToList();
            List<Responsible> ListResponsible = new List<Responsible>();
            for (int i = 0; i < list_id1_responsible.Count; i++)
            {
                string id1_i = list_id1_responsible[i];
                string id2_i = list_id2_responsible[i];
                string date_i = list_date_responsible[i];
                string nameuser_i = list_nameuser_responsible[i];
                string responsible_i = list_responsible_responsible[i];
                
                ListResponsible.Add(new Responsible(date_i, nameuser_i, responsible_i, id1_i, id2_i));
            }

            // All four result sets are in memory at this point, so the connection can be closed
            // before the records are assembled.
            DataBase.CloseConnectDB(myConnection2);

            // Only pairs that have at least one journal entry get a record; a pair with done,
            // acceptable or responsible rows but no journal rows is absent, and the export then
            // shows "-" for it.
            for (int i = 0; i < list_id1.Count; i++)
            {
                string id1 = list_id1[i];
                string id2 = list_id2[i];

                // Looks for a record made by an earlier journal row for the same unordered pair,
                // so all of a pair's entries end up in one Story list.
                WorkSharingInfo info = ListWorkSharingInfo.Where(x => (x.id1 == id1 && x.id2 == id2) || (x.id1 == id2 && x.id2 == id1)).FirstOrDefault();
                if (info == null)
                {
                    info = new WorkSharingInfo(id1, id2, new List<Story>(), null, null, null);
                    // When a record is new, the first matching done, acceptable and responsible
                    // rows are attached; these queries have no ORDER BY, so when a pair has
                    // several rows the one chosen depends on the order the server returns them.
                    Done done = ListDone.Where(x => (x.id1 == id1 && x.id2 == id2) || (x.id1 == id2 && x.id2 == id1)).FirstOrDefault();
                    if (done != null) info.done = done;
                    Acceptable acceptable = ListAcceptable.Where(x => (x.id1 == id1 && x.id2 == id2) || (x.id1 == id2 && x.id2 == id1)).FirstOrDefault();
                    if (acceptable != null) info.acceptable = acceptable;
                    Responsible responsible = ListResponsible.Where(x => (x.id1 == id1 && x.id2 == id2) || (x.id1 == id2 && x.id2 == id1)).FirstOrDefault();
                    if (responsible != null) info.responsible = responsible;
                }

                // The journal type text picks the Story kind; "done", "acceptable" and
                // "responsible" map to their kinds, and anything else, null included, is a
                // comment.
                TypeStory typeStory = TypeStory.comment;
                string date = list_date[i];
                string nameuser = list_nameuser[i];
                string comment = list_comment[i];
                string isTypeStory = list_typeStory[i];
                if (isTypeStory == "done") typeStory = TypeStory.done;
                if (isTypeStory == "acceptable") typeStory = TypeStory.acceptable;
                if (isTypeStory == "responsible") typeStory = TypeStory.responsible;

                // The entry is appended to the shared record, so a pair with three journal rows
                // ends with three Story items on one object.
                info.ListStory.Add(new Story(date, nameuser, comment, typeStory));

                // This runs for every journal row, so the list holds the same object once per
                // entry; lookups use FirstOrDefault and therefore still get the single record with
                // the full history.
                ListWorkSharingInfo.Add(info);
            }

            workSharingInfos.ListWorkSharingInfo = ListWorkSharingInfo;

            return workSharingInfos;
        }

        /// <summary>
        /// Matches in either id order and returns null when the pair has no record.
        /// </summary>
        public static WorkSharingInfo GetInfoByTwoIds(WorkSharingInfos workSharingInfos, string id1, string id2)
        {
            return workSharingInfos.ListWorkSharingInfo.Where(x => (x.id1 == id1 && x.id2 == id2) || (x.id2 == id1 && x.id1 == id2)).FirstOrDefault();
        }

        /// <summary>
        /// Sets a column's width in character units and formats it as text ("@"), so ids and
        /// numbers written later are kept exactly as they were passed in.
        /// </summary>
        private static void ProcessColumnExcel(Worksheet xlSht, int numberColumn, int width)
        {
            dynamic other = xlSht.Columns[numberColumn, Type.Missing];
            other.ColumnWidth = width;
            other.NumberFormat = "@";
        }

        //метод определения полного имени файла исходного объекта
        public static string GetNameModel(ModelItem item, int formatWork)
        {
            // formatWork selects the naming mode; any value other than 1 or 2 returns an empty
            // string.
            string nameModel = "";

            // Mode 1 reads the source file property from the item itself only, with no walk up to
            // its ancestors.
            if (formatWork == 1)
            {
                //вытаскиваем путь к файлу из его свойств
                if (nameModel == "")
                {
                    foreach (PropertyCategory elem_category in item.PropertyCategories)
                    {
                        if (elem_category.DisplayName == TR.GT("Элемент"))
                        {
                            foreach (DataProperty cat_property in elem_category.Properties)
                            {
                                if (cat_property.DisplayName == TR.GT("Файл источника"))
                                {
                                    // The value's text form carries a "DisplayString:" prefix,
                                    // which is removed to leave just the file name.
                                    nameModel = cat_property.Value.ToString().Replace("DisplayString:", "");
                                    break;
                                }
                            }
                            if (nameModel != "")
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // Mode 2 builds the path from the item up to the root; for example, an item "Wall"
            // under "Level 1" under "model.nwd" gives "Wall > Level 1 > model.nwd".
            if (formatWork == 2)
            {
                List<string> listNames = new List<string>();
                listNames.Add(item.DisplayName);
                WorkWithParent(item, ref listNames);
                // The item comes first and the root comes last, because WorkWithParent appends
                // each ancestor as it climbs.
                nameModel = String.Join(" > ", listNames);
            }
            return nameModel;
        }

        //метод поиска всех родителей текущей модели с их последовательностью
        public static void WorkWithParent(ModelItem item, ref List<string> ListNames)
        {
            // Recursion ends at the root, whose Parent is null; the depth of the recursion equals
            // the item's depth in the model tree.
            ModelItem resultModel = item.Parent;
            if (resultModel != null)
            {
                ListNames.Add(resultModel.DisplayName);
                WorkWithParent(resultModel, ref ListNames);
            }
        }
    }
}
