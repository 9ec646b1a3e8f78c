using System;
using System.IO;
using System.Reflection;

namespace GARDELIX
{
    /// <summary>
    /// Класс для вывода ошибок.
    /// </summary>
    public static class Logs
    {
        #region Properties

        /// <summary>
        /// Путь к папке с логом.
        /// </summary>
        public static string PathToLog;
        /// <summary>
        /// Имя файла лога.
        /// </summary>
        public static string Filename;
        /// <summary>
        /// Имя сборки.
        /// </summary>
        private static string AssemblyName;
        /// <summary>
        /// Папка, в которой создаётся папка лога (рабочий стол).
        /// </summary>
        private static string AssemblyDirectory;

        #endregion Properties

        /// <summary>
        /// Запись ошибки в лог.
        /// </summary>
        /// <param name="ex">Ошибка.</param>
        public static void Write(Exception ex)
        {
            try
            {
                // The "yyy" specifier prints a year of at least three digits, which for current
                // years gives the same four digits as "yyyy".
                string exception = string.Format("[{0:dd.MM.yyy HH:mm:ss.fff}] [{1}.{2}()] {3} \r\n" +
                    "\t\t\tStackTrace:{4}\r\n" +
                    "\t\t\tInnerException:{5}\r\n",
                    DateTime.Now, ex.TargetSite.DeclaringType,
                    ex.TargetSite.Name, ex.Message,
                    ex.StackTrace, ex.InnerException);

                //запись в лог
                lock (sync)
                {
                    // Preparation runs on every call so the file name follows the current date and a
                    // log started before midnight continues in the next day's file. It runs under the
                    // shared lock, like the append, so a concurrent call cannot switch the file.
                    Preparation();
                    // Appends are serialised through the shared lock so concurrent calls from this
                    // process do not interleave lines.
                    File.AppendAllText(Filename, exception, System.Text.Encoding.UTF8);
                }
            }
            catch{}
        }
        /// <summary>
        /// Запись произвольного текста в лог.
        /// </summary>
        /// <param name="Text">Текст.</param>
        public static void WriteT(string Text)
        {
            try
            {
                string exception = string.Format("[{0:dd.MM.yyy HH:mm:ss.fff}] {1}\r\n", DateTime.Now, Text);

                //запись в лог
                lock (sync)
                {
                    Preparation();
                    File.AppendAllText(Filename, exception, System.Text.Encoding.UTF8);
                }
            }
            catch{}
        }
        /// <summary>
        /// Запись произвольного текста в лог с указанием места папки для создания сбора ошибок.
        /// </summary>
        /// <param name="Text">Текст.</param>
        public static void WriteT(string Text, string AnotherFolderPath)
        {
            try
            {
                string exception = string.Format("[{0:dd.MM.yyy HH:mm:ss.fff}] {1}\r\n", DateTime.Now, Text);

                //запись в лог
                lock (sync)
                {
                    // Only the parent folder changes; a "Log" subfolder is still appended and the same
                    // daily file name is used.
                    Preparation(AnotherFolderPath);
                    File.AppendAllText(Filename, exception, System.Text.Encoding.UTF8);
                }
            }
            catch{}
        }
        /// <summary>
        /// Unlike the Write methods, this has no catch, so a failure to create the folder or file
        /// reaches the caller.
        /// </summary>
        public static void Create()
        {
            Preparation();
            // Appending an empty string creates the day's file without changing an existing one.
            File.AppendAllText(Filename, "", System.Text.Encoding.UTF8);
        }
        /// <summary>
        /// Подготовка к записи.
        /// </summary>
        private static void Preparation()
        {
            //получить данные о сборке
            GetAssemblyProperties();
            //подготовка к записи
            PathToLog = AssemblyDirectory + "\\Log";
            if (!Directory.Exists(PathToLog))
                Directory.CreateDirectory(PathToLog);
            // For an assembly named "Abc" on 5 March 2024 this gives "Abc_05.03.2024.log".
            Filename = System.IO.Path.Combine(PathToLog, string.Format("{0}_{1:dd.MM.yyy}.log", AssemblyName, DateTime.Now));
        }
        /// <summary>
        /// Подготовка к записи в определённую папку.
        /// </summary>
        private static void Preparation(string AnotherFolderPath)
        {
            //получить данные о сборке
            GetAssemblyProperties();
            //подготовка к записи
            PathToLog = AnotherFolderPath + "\\Log";
            if (!Directory.Exists(PathToLog))
                Directory.CreateDirectory(PathToLog);
            Filename = System.IO.Path.Combine(PathToLog, string.Format("{0}_{1:dd.MM.yyy}.log", AssemblyName, DateTime.Now));
        }
        /// <summary>
        /// Получить данные о сборке.
        /// </summary>
        private static void GetAssemblyProperties()
        {
            //получить данные о сборке
            Assembly assem = Assembly.GetExecutingAssembly();
            // Logs go to the desktop, not the assembly folder.
            AssemblyDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            AssemblyName = assem.GetName().Name;
        }
        /// <summary>
        /// Удаления файлов старше xDays.
        /// </summary>
        /// <param name="iDays">Количество дней.</param>
        public static void Delete(int iDays)
        {
            try
            {
                lock (sync)
                {
                    Preparation();
                    var CurDate = DateTime.Today;
                    DirectoryInfo DirInfo = new DirectoryInfo(PathToLog);
                    foreach (var file in DirInfo.EnumerateFiles())
                    {
                        // The length check matches "name_" plus a 10-character date plus ".log",
                        // 15 characters beyond the assembly name; other files are left alone.
                        if (file.Name.Length == AssemblyName.Length + 15 && file.Name.Substring(0, AssemblyName.Length) == AssemblyName)
                        {
                            string f = System.IO.Path.GetFileNameWithoutExtension(file.Name);
                            // The last 10 characters of the name without extension are the date
                            // part.
                            f = f.Substring(f.Length - 10);

                            DateTime dt;
                            // Names whose date part does not parse exactly are kept.
                            if (DateTime.TryParseExact(f, "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.AssumeLocal, out dt))
                                if ((CurDate - dt).Days > iDays)
                                    file.Delete();
                        }
                    }
                }
            }
            catch{}
        }

        /// <summary>
        /// One lock object guards all appends and the cleanup pass.
        /// </summary>
        private static object sync = new object();
    }
}
