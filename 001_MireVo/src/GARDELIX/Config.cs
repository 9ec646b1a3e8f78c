using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace GARDELIX
{
    /// <summary>
    /// Класс для чтения и записи ключей.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// The key file is always the assembly name plus ".cfg" in the user's Documents folder; the
        /// constructor argument is ignored.
        /// </summary>
        private string filePath;
        private Dictionary<string, string> d = new Dictionary<string, string>();
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="fileName">Не используется; файл ключей хранится в папке «Документы» под именем сборки.</param>
        public Config(string fileName = "")
        {
            Assembly assem = Assembly.GetExecutingAssembly();

            string name = assem.GetName().Name;

            string folder_Personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            filePath = folder_Personal + "\\" + name + ".cfg";
            // An empty file is created on first use so the reader below never meets a missing
            // file.
            if (!File.Exists(filePath))
                File.Create(filePath).Close();

            StreamReader sr = new StreamReader(filePath);
            string s = null;
            // The file alternates lines: a key line, then its value line. An odd trailing key gets
            // a null value.
            while((s = sr.ReadLine()) != null)
            {
                // For a duplicate key the first value wins and the later value line is consumed so
                // pairing stays aligned.
                if (!d.ContainsKey(s))
                    d.Add(s, sr.ReadLine());
                else
                    s = sr.ReadLine();
            }

            sr.Close();
        }
        /// <summary>
        /// Обновление файла ключей.
        /// </summary>
        private void UpdateFile()
        {
            // The whole file is rewritten from the dictionary, so duplicates read earlier are
            // dropped on the next write.
            StreamWriter sw = new StreamWriter(filePath);
            foreach (var i in d)
            {
                sw.WriteLine(i.Key);
                sw.WriteLine(i.Value);
            }
            sw.Close();
        }
        /// <summary>
        /// Запись ключа, если он уже существует его значение будет перезаписано.
        /// </summary>
        /// <param name="key">Имя ключа.</param>
        /// <param name="value">Значение ключа.</param>
        public void Write(string key, string value)
        {
            if (d.ContainsKey(key))
                d[key] = value;
            else
                d.Add(key, value);

            // Every write saves to disk at once; there is no batching.
            UpdateFile();
        }
        /// <summary>
        /// Чтение ключа.
        /// </summary>
        /// <param name="key">Имя ключа.</param>
        /// <param name="defaultValue">Значение по умолчанию, если указанный ключ отсутствует.</param>
        /// <returns>Возвращает значение ключа.</returns>
        public string Read(string key, string defaultValue)
        {
            // Keys are case-sensitive, as the dictionary uses the default comparer.
            if (d.ContainsKey(key))
                return d[key];
            else
                return defaultValue;
        }
    }
}
