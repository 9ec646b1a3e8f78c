// Stand-in for Microsoft Excel's interop assembly (no Excel and no COM here): only what the
// plug-in calls. It keeps what the code writes, and when the process ends it writes each sheet
// of each workbook as a tab-separated text file in the temp folder and prints the file's path,
// so the result can be seen as a user would see Excel's window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public static readonly List<Application> Started = new List<Application>();
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        public Application()
        {
            if (Started.Count == 0) AppDomain.CurrentDomain.ProcessExit += (s, e) => SaveAll();
            Started.Add(this);
        }

        private static void SaveAll()
        {
            foreach (var sheet in Started.SelectMany(a => a.Workbooks.List).SelectMany(b => b.Sheets.List))
            {
                string file = Path.Combine(Path.GetTempPath(), "Excel_" + sheet.Name + "_" + Guid.NewGuid().ToString("N") + ".tsv");
                File.WriteAllText(file, sheet.ToText());
                Console.WriteLine(file);
            }
            Started.Clear();
        }
    }

    public class Workbooks
    {
        public readonly List<Workbook> List = new List<Workbook>();

        /// <summary>
        /// template is ignored here and the new workbook starts with no sheets, so ActiveSheet is
        /// null until Sheets.Add is called; Excel gives every new workbook at least one sheet.
        /// </summary>
        public Workbook Add(object template)
        {
            var book = new Workbook();
            List.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();
        public object ActiveSheet => Sheets.List.LastOrDefault();
    }

    public class Sheets
    {
        public readonly List<Worksheet> List = new List<Worksheet>();

        public object Add(object before, object after, object count, object type)
        {
            var sheet = new Worksheet { Name = "Лист" + (List.Count + 1) };
            List.Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        public string Name { get; set; }
        public Range Cells { get; } = new Range();
        public Columns Columns { get; } = new Columns();

        public string ToText()
        {
            if (Cells.Values.Count == 0) return "";
            int rows = Cells.Values.Keys.Max(k => k.Item1), cols = Cells.Values.Keys.Max(k => k.Item2);
            var lines = Enumerable.Range(1, rows).Select(r => string.Join("\t", Enumerable.Range(1, cols)
                .Select(c => Convert.ToString(Cells[r, c])?.Replace("\r\n", " | ").Replace("\t", " "))));
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }
    }

    public class Range
    {
        public readonly Dictionary<Tuple<int, int>, object> Values = new Dictionary<Tuple<int, int>, object>();

        public object this[object row, object column]
        {
            // In this stub, Cells[row, column] stores and returns the value itself, whereas Excel
            // returns a Range whose Value holds it.
            get { Values.TryGetValue(Tuple.Create(Convert.ToInt32(row), Convert.ToInt32(column)), out object value); return value; }
            set { Values[Tuple.Create(Convert.ToInt32(row), Convert.ToInt32(column))] = value; }
        }
    }

    public class Columns
    {
        public readonly Dictionary<int, Column> List = new Dictionary<int, Column>();

        public object this[object column, object unused]
        {
            get
            {
                int index = Convert.ToInt32(column);
                if (!List.ContainsKey(index)) List[index] = new Column();
                return List[index];
            }
        }
    }

    public class Column
    {
        /// <summary>
        /// Both values are kept but never affect the saved text, unlike Excel's column width and
        /// number format.
        /// </summary>
        public object ColumnWidth { get; set; }
        public object NumberFormat { get; set; }
    }
}
