/*
 * Stores the interface-language setting and translates strings into that language. HT keeps
 * key/value settings as line pairs in a file under the user's AppData folder. TR.GT reads the
 * current language through a new HT on each call and reloads its dictionary from a BimLang_
 * language XML file whenever that language differs from the one loaded. UpdateLanguage fetches
 * newer dictionaries when the server's version number is larger than the local one, and the
 * Translate helpers pass form, control and grid header texts through GT.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace LanlaLin
{
    /// <summary>
    /// Settings store backed by a file of alternating lines, each key followed by its value; a new
    /// file is created with Language set to RU.
    /// </summary>
    public class HT
    {
        private string filePath;
        public string Language { get; set; }

        private Dictionary<string, string> d = new Dictionary<string, string>();

        public HT()
        {

            string spath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + @"\DorriTia\";
            if (!System.IO.Directory.Exists(spath))
                System.IO.Directory.CreateDirectory(spath);

            filePath = spath + @"\Settings.cfg";
            if (!System.IO.File.Exists(filePath))
            {
                if (!System.IO.Directory.Exists(spath))
                    System.IO.Directory.CreateDirectory(spath);
                System.IO.File.Create(filePath).Close();
                SetLan("RU");
            }




            System.IO.StreamReader file = new System.IO.StreamReader(filePath);

            string s = null;

            // Lines are consumed in pairs; for a repeated key the first value wins and the later
            // value line is skipped, and an unpaired last key gets a null value.
            while ((s = file.ReadLine()) != null)
            {

                if (!d.ContainsKey(s))
                {
                    d.Add(s, file.ReadLine());
                }
                else
                {
                    s = file.ReadLine(); continue;
                }
            }

            file.Close();

        }


        private void UpdateFile()
        {
            System.IO.StreamWriter file = new System.IO.StreamWriter(filePath);
            foreach (KeyValuePair<string, string> pair in d)
            {
                file.WriteLine(pair.Key);
                file.WriteLine(pair.Value);
            }
            file.Close();
        }

        /// <summary>
        /// Every write rewrites the whole file from the dictionary, so duplicate keys read from the
        /// file disappear on the first write.
        /// </summary>
        public void Write(string key, string value)
        {
            if (d.ContainsKey(key))
            {
                d[key] = value;
            }
            else
            {
                d.Add(key, value);
            }
            UpdateFile();
        }

        public string Read(string key, string defaultValue)
        {
            if (d.ContainsKey(key))
            {
                return d[key];
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns the language code used in dictionary file names, or RU when none is stored.
        /// </summary>
        public string GetLan()
        {
            return Read("Language", "RU");
        }

        public void SetLan(string Lan)
        {
            Write("Language", Lan);
        }
    }
    public static class TR
    {
        private static string DorriTiaDir = @"%AppData%\DorriTia";
        private static Dictionary<string, string> ru_foreign;
        private static string FileName = "BimLang_";
        private static string lang = "";
        /// <summary>
        /// Looks up the text as given, then the text without surrounding whitespace. Keys store
        /// line breaks as the two characters \n, so real newlines are escaped before lookup and
        /// escapes are turned back into newlines in the result. Any exception during settings or
        /// dictionary loading falls back to the original text.
        /// </summary>
        public static string GT(string textString)
        {
            try
            {

                // A new HT on each call rereads the settings file, so a language changed through
                // another instance takes effect at the next GT.
                string lg = new HT().GetLan();
                if (lang.Length == 0)
                    FillDictionary(lg);
                if (lang != lg)
                    FillDictionary(lg);
                
                if (ru_foreign.ContainsKey(textString.Replace("\n", "\\n")))
                {
                    return ru_foreign[textString.Replace("\n", "\\n")].Replace("\\n", "\n");
                }
                int wsStart, wsEnd;
                string startWhiteSpace = "";
                string endWhiteSpace = "";
                // Surrounding whitespace is restored as plain spaces of the same count: '  Save'
                // followed by a newline looks up Save and returns two spaces, the translation and
                // one space.
                wsStart = textString.Length - textString.TrimStart().Length;
                wsEnd = textString.Length - textString.TrimEnd().Length;

                if (wsStart > 0) startWhiteSpace = new string(' ', wsStart);
                if (wsEnd > 0) endWhiteSpace = new string(' ', wsEnd);


                string trimmedText = textString.TrimStart();
                trimmedText = trimmedText.TrimEnd();

                if (ru_foreign.ContainsKey(trimmedText.Replace("\n", "\\n")))
                {
                    return startWhiteSpace + ru_foreign[trimmedText.Replace("\n", "\\n")].Replace("\\n", "\n") + endWhiteSpace;
                }

            }
            catch { }

            // Untranslated text is returned with escaped \n sequences turned into line breaks.
            return textString.Replace("\\n", "\n");
        }
        /// <summary>
        /// Uses the first matching dictionary file found anywhere below the AppData folder, falling
        /// back to the expanded DorriTiaDir path. Items are /document/item elements with key and
        /// value children, and the first item for a key wins. With no file the dictionary stays
        /// empty but the language still counts as loaded, so GT returns source text without
        /// searching again until the language changes.
        /// </summary>
        private static void FillDictionary(string language)
        {
            // Язык считается загруженным только после успешного чтения файла,
            // иначе чтение повторится при следующем вызове
            lang = "";
            ru_foreign = new Dictionary<string, string>();
            string spath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + @"\DorriTia\";
            string file="";
            string[] files = System.IO.Directory.GetFiles(spath, FileName + language+".xml", System.IO.SearchOption.AllDirectories);
            if (files.Length > 0)
                file = files[0];
            if (file.Length == 0)
            {
                files = System.IO.Directory.GetFiles(Environment.ExpandEnvironmentVariables(DorriTiaDir), FileName + language + ".xml", System.IO.SearchOption.AllDirectories);
                if (files.Length > 0)
                    file = files[0];
            }

            try
            {
                if (file.Length > 0)
                {



                    System.IO.StreamReader sr = new System.IO.StreamReader(file, System.Text.Encoding.GetEncoding("UTF-8"));
                    string info = sr.ReadToEnd();
                    sr.Dispose();


                    XmlDocument xdoc1 = new XmlDocument();

                    xdoc1.LoadXml(info);

                    XmlNode nodeKey;
                    XmlNode nodeValue;

                    foreach (XmlNode xmlnode in xdoc1.SelectNodes("/document/item"))
                    {
                        nodeKey = xmlnode.SelectSingleNode("key");
                        nodeValue = xmlnode.SelectSingleNode("value");
                        if (nodeKey != null && nodeValue != null && !ru_foreign.ContainsKey(nodeKey.InnerText))
                        {
                            ru_foreign.Add(nodeKey.InnerText, nodeValue.InnerText);
                        }

                    }
                }
                lang = language;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Each version number is the first line of its file, and a non-integer line throws out of
        /// this method. The server's number is downloaded to VersionTranslate.txt.new, and only a
        /// larger number triggers downloading the EN and SP dictionaries into the AppData folder.
        /// </summary>
        public static void UpdateLanguage()
        {
            int verLocal = 0;
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\DorriTia\";
            string locFile = dir + @"VersionTranslate.txt";
            if (System.IO.File.Exists(locFile))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(locFile))
                {
                    while (!sr.EndOfStream)
                    {
                        verLocal = Convert.ToInt32(sr.ReadLine().Trim());
                        break;
                    }
                }
            }
            int verServer = 0;

            
            DownloadFile df = new DownloadFile();
            Ini ini = new Ini();

            // Локальный файл версии получает версию сервера только после скачивания словарей,
            // иначе скачивание повторится в следующий раз
            df.Download(ini.URL + @"DorriTia/Translate/VersionTranslate.txt", locFile + ".new");
            if (System.IO.File.Exists(locFile + ".new"))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(locFile + ".new"))
                {
                    while (!sr.EndOfStream)
                    {
                        verServer = Convert.ToInt32(sr.ReadLine().Trim());
                        break;
                    }
                }
            }
            if (verServer > verLocal)
            {
                df.Download(ini.URL + @"DorriTia\Translate\BimLang_EN.xml", dir + @"BimLang_EN.xml");
                df.Download(ini.URL + @"DorriTia\Translate\BimLang_SP.xml", dir + @"BimLang_SP.xml");
                System.IO.File.Copy(locFile + ".new", locFile, true);
            }
        }
        /// <summary>
        /// Applies GT to the control's own Text and, recursively, to all of its descendants; grid
        /// controls also get their column headers translated.
        /// </summary>
        public static void TranslateControls(Control parent)
        {
            parent.Text = TR.GT(parent.Text);
            foreach (Control item in parent.Controls)
            {
                item.Text = TR.GT(item.Text);
                TranslateControls(item);
            }

            if (parent is GroupBox)
            {
                foreach (Control item in ((GroupBox)parent).Controls)
                {
                    TranslateControls(item);
                }
            }
            if (parent is DataGridView)
            {
                TranslateDataGridView(parent);
            }
        }

        /// <summary>
        /// Translates all child controls first, then the form's caption.
        /// </summary>
        public static void TranslateForm(Form form)
        {
            foreach (Control item in form.Controls)
            {
                TranslateControls(item);
            }
            form.Text = TR.GT(form.Text);
        }

        /// <summary>
        /// c must be a DataGridView, because the cast throws otherwise.
        /// </summary>
        public static void TranslateDataGridView(Control c)
        {
            foreach (DataGridViewColumn col in ((DataGridView)c).Columns)
            {
                col.HeaderText = TR.GT(col.HeaderText);
            }
        }
    }
}
