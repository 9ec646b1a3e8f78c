/*
 * Translates source interface text into the language code returned by ht.GetLan(), using key and
 * value pairs loaded from a BimLang_<code>.xml file under the application data DorriTia folder. GT
 * is the single lookup point. It reloads the dictionary whenever that code changes, and it falls
 * back to the input text when no entry matches or anything throws. TranslateForm,
 * TranslateControls and TranslateDataGridView walk a Windows Forms control tree and pass each
 * caption and column header through GT. UpdateLanguage compares a downloaded version number with
 * the local one and refreshes the EN and SP dictionary files when the server's number is higher.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;
using LanlaLin;

namespace MireVo
{
    public static class TR
    {
        /// <summary>
        /// Prefix of dictionary file names; with the code EN the search pattern becomes
        /// BimLang_EN.xml.
        /// </summary>
        static  string FileName = "BimLang_";
        /// <summary>
        /// Code of the dictionary now held in ru_foreign; while it is empty, the next GT call loads
        /// one.
        /// </summary>
        static  string lang = "";
        /// <summary>
        /// Maps source text to its translation, with line breaks in both stored as the two
        /// characters backslash and n.
        /// </summary>
        static  Dictionary<string, string> ru_foreign;
     
        public static string GT(string textString)
        {
            try
            {
                HT ht = new HT();
                string lan = ht.GetLan();
                // RU text is returned untouched, so no dictionary is ever loaded for it.
                if (lan == "RU") return textString;
                if (lang.Length == 0) FillDictionary(lan);
                if (lang != lan) FillDictionary(lan);

                // Keys keep line breaks escaped, so a multi-line string is escaped before lookup
                // and its translation is unescaped on return.
                if (ru_foreign.ContainsKey(textString.Replace("\n", "\\n")))
                    return ru_foreign[textString.Replace("\n", "\\n")].Replace("\\n", "\n");


                int wsStart, wsEnd;
                string startWhiteSpace = "";
                string endWhiteSpace = "";
                // Tries again with surrounding whitespace stripped and then restored as plain
                // spaces of the same count. For "  Abc " wsStart is 2 and wsEnd is 1, so a match
                // for "Abc" returns two spaces, the translation and one space; tabs come back as
                // spaces.
                wsStart = textString.Length - textString.TrimStart().Length;
                wsEnd = textString.Length - textString.TrimEnd().Length;
                if (wsStart > 0) startWhiteSpace = new string(' ', wsStart);
                if (wsEnd > 0) endWhiteSpace = new string(' ', wsEnd);

                string trimmedText = textString.TrimStart();
                trimmedText = trimmedText.TrimEnd();

                if (ru_foreign.ContainsKey(trimmedText.Replace("\n", "\\n")))
                    return startWhiteSpace + ru_foreign[trimmedText.Replace("\n", "\\n")].Replace("\\n", "\n") + endWhiteSpace;
            }
            catch
            {
               
            }

            // Reached when no key matches or on any exception, including a failed dictionary load;
            // only escaped line breaks are converted.
            return textString.Replace("\\n", "\n");


        }
        private static string DorriTiaDir = "%AppData%\\DorriTia";
        private static void FillDictionary(string language)
        {
            // The language counts as loaded only once the load below has run through, so a failed
            // load is tried again on the next call.
            lang = "";
            ru_foreign = new Dictionary<string, string>();
            // Searches the DorriTia folder under application data and all its subfolders, and uses
            // the first file found.
            string SpecialFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\";
            string pluginDir = SpecialFolder + "\\DorriTia\\";
            string fileSource = "";
            string[] files = System.IO.Directory.GetFiles(pluginDir, FileName + language + ".xml", SearchOption.AllDirectories);
            if (files.Length != 0)
            {

                fileSource = files[0];
              
            }
            if (fileSource.Length == 0)
            {
                // Searches the expanded %AppData%\DorriTia path next. An exception here or above
                // escapes to GT's catch with lang still empty.
                files = System.IO.Directory.GetFiles(Environment.ExpandEnvironmentVariables(DorriTiaDir), FileName + language + ".xml", SearchOption.AllDirectories);
                if (files.Length != 0)
                {
                    fileSource = files[0];
                   
                }
            }
            try
            {
              
                if (fileSource.Length > 0)
                {
                    StreamReader sr = new StreamReader(fileSource, Encoding.GetEncoding("UTF-8"));
                    string alltxt = sr.ReadToEnd();
                    sr.Dispose();
                
                    XmlDocument doc1 = new XmlDocument();
                    doc1.LoadXml(alltxt);
                    XmlNodeList nodes = doc1.SelectNodes("/document/item");



                    foreach (XmlNode node in nodes)
                    {

                        XmlNode key = node.SelectSingleNode("key");
                        XmlNode value = node.SelectSingleNode("value");
                        // Items lacking a key or value child are skipped, and for a duplicate key
                        // the first item wins.
                        if (key != null && value != null && ru_foreign.ContainsKey(key.InnerText) == false)
                        {
                            ru_foreign.Add(key.InnerText, value.InnerText);
                        }


                    }

                }
                // Also reached when no file was found, so the language counts as loaded with an
                // empty dictionary and GT returns text untranslated without searching again.
                lang = language;
            }
            catch (Exception)
            {

               


            }
        }
        public static void UpdateLanguage()
        {
            // The local version stays 0 when its file is absent, so any positive server version
            // starts a download.
            int verLocal = 0;
            string SpecialFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string pluginDir = SpecialFolder + "\\DorriTia\\";
            string fileVer = pluginDir + "VersionTranslate.txt";
            if (System.IO.File.Exists(fileVer))
            {
                using (StreamReader sr = new StreamReader(fileVer))
                {
                    while (!sr.EndOfStream)
                    {
                        string ver = sr.ReadLine().Trim();
                        // Only the first line is read, and a non-numeric line throws out of this
                        // method.
                        verLocal = Convert.ToInt32(ver);
                        break;
                    }
                }
            }
            int verServer = 0;
            DownloadFile df = new DownloadFile();
            Ini ini = new Ini();
            // The server version is downloaded beside the local version file, which takes it only
            // after the dictionaries are downloaded, so a failed download is tried again next time.
            df.Download(ini.URL + "DorriTia/Translate/VersionTranslate.txt", fileVer + ".new");
            if (System.IO.File.Exists(fileVer + ".new"))
            {
                using (StreamReader sr = new StreamReader(fileVer + ".new"))
                {
                    while (!sr.EndOfStream)
                    {
                        string ver = sr.ReadLine().Trim();
                        verServer = Convert.ToInt32(ver);
                        break;
                    }
                }
            }
            // Dictionaries are fetched only when the server number is strictly higher; copying the
            // .new file last marks the update as done.
            if (verServer > verLocal)
            {
                df.Download(ini.URL + "DorriTia\\Translate\\BimLang_EN.xml", pluginDir + "BimLang_EN.xml");
                df.Download(ini.URL + "DorriTia\\Translate\\BimLang_SP.xml", pluginDir + "BimLang_SP.xml");
                System.IO.File.Copy(fileVer + ".new", fileVer, true);
            }

        }
        public static void TranslateControls(Control parent)
        {
            // Each Text passes through GT and then the children are walked recursively; grid
            // column headers are handled apart because columns are not Controls.
            parent.Text = TR.GT(parent.Text);
            foreach (Control control in parent.Controls)
            {
                control.Text = TR.GT(control.Text);
                TranslateControls(control);
            }
            var grBox = parent as GroupBox;
            if (grBox != null)
            {
                foreach (Control c in grBox.Controls)
                    TranslateControls(c);
            }
            if (parent is DataGridView) TranslateDataGridView(parent);
        }
        public static void TranslateForm(Form form)
        {
            var controls = form.Controls;
            foreach (Control c in controls)
                TranslateControls(c);
            // The form caption is translated after all its controls.
            form.Text = TR.GT(form.Text);
        }

        public static void TranslateDataGridView(Control c)
        {
            // The cast throws for any control that is not a DataGridView; TranslateControls checks
            // the type before calling.
            var parent = (DataGridView)c;
            foreach (DataGridViewColumn cell in parent.Columns)
                cell.HeaderText = TR.GT(cell.HeaderText);
        }
    }
}
