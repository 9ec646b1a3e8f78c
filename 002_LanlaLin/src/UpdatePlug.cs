/*
 * Updates plugins and the running assembly from a package list held on a server. Update downloads
 * F_list.ini as Flistnew.ini and parses it and the accepted F_list.ini into per-version SectionIni
 * entries. It first lets UpdatePlugman replace the executing assembly, which may end the process,
 * then downloads every missing or newer plugin package into Update_ folders beside the assembly.
 * Pending copies are saved as source/destination line pairs in Fcopylist.ini, which DoCopyUpdate
 * replays and deletes before promoting Flistnew.ini to F_list.ini. IsUpdateInProgress reports
 * whether that file exists, and every download goes through one static DownloadFile whose proxy
 * Update sets on each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace LanlaLin
{
    class UpdatePlug
    {
        /// <summary>
        /// Accepted package list; its section dates are the baseline that the next Update compares
        /// server dates against, and DoCopyUpdate replaces it only after the copies are done.
        /// </summary>
        public static readonly string FlistName = "F_list.ini";
        /// <summary>
        /// Local name of the freshly downloaded list; it stays on disk until DoCopyUpdate copies it
        /// over FlistName.
        /// </summary>
        private static readonly string FlistNameNew = "Flistnew.ini";
        /// <summary>
        /// Pending copy list made of alternating source and destination lines; while it exists,
        /// copies queued by an earlier Update are still waiting to be applied.
        /// </summary>
        private static readonly string FCopyName = "Fcopylist.ini";
        private static readonly DownloadFile downloader = new DownloadFile();
        /// <summary>
        /// Placeholder that ParseFlistIni replaces in HistoryURL, Path and URL with each value of a
        /// comma-separated Version.
        /// </summary>
        private static readonly string sVersion = "%Version%";

        // Загрузчик общий для всех экземпляров, поэтому освобождается при завершении процесса
        static UpdatePlug()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => downloader.Dispose();
        }
        /// <summary>
        /// Returns false with a message in sresult when a download or a copy fails. Returns true
        /// with isnewversion 1 when files were installed, and true with an empty sresult when
        /// nothing was newer. description.Notes gains the name of each downloaded package, and a
        /// nonzero description.forceupdate makes every listed package count as new.
        /// </summary>
        public bool Update(out string sresult, out int isnewversion, ref Description description)
        {
            sresult = "";
            isnewversion = 0;

            // Proxy settings and the base URL are read from Ini again on each call and applied to
            // the shared downloader before any request.
            var ini = new Ini();
            //Задаем прокси
            if (ini.Proxy == 0)
                downloader.UnSetProxy();
            else
                downloader.SetProxy(ini.Server, ini.Port, ini.IsPassword, ini.Login, ini.Password);

            //Сначала скачиваем F_list с сервера
            
            string ProgramDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
            string fileN = ProgramDir + FlistNameNew;

            //Скачиваем файл F_list.ini
            try
            {
                // An earlier Flistnew.ini is removed first, so the existence and length checks
                // below only see the result of this download.
                if (File.Exists(fileN))
                    File.Delete(fileN);
                
                downloader.Download(ini.URL + FlistName, fileN);
            }
            catch
            {
                sresult = TR.GT("Ошибка !!! Не удалось скачать файл описания обновлений");
                return false;
            }

            //Проверяем скачался ли файл
            if (!File.Exists(fileN))
                return false;

            var fiToolFile = new FileInfo(fileN);
            if (fiToolFile == null)
            {
                sresult = TR.GT("Ошибка !!! Не удалось скачать файл описания обновлений");
                return false;
            }
            if (fiToolFile.Length == 0)
            {
                sresult = TR.GT("Ошибка !!! Не удалось скачать файл описания обновлений");
                return false;
            }

            //Разбираем скачанный F_list
            var lstnew = ParseFlistIni(fileN);
            List<SectionIni> lstold = new List<SectionIni>();
            fileN = ProgramDir + FlistName;
            // With forceupdate set, lstold stays empty, so every (name, version) present in lstnew
            // takes the no-old-section branch below and is downloaded regardless of dates.
            if (description.forceupdate == 0 && File.Exists(fileN))
                lstold = ParseFlistIni(fileN);

            // перед обновлениями плагинов, проверяем и обновляем плагин-менеджер
            UpdatePlugman(lstnew, ini.URL);

            //Весь список файлов в каталоге плагинов
            var namever = GetFileNames(TranslatePath(ini.PathAddin), ini.Mask);
            // UpdatePlugman above may already have ended the process. namever holds one entry per
            // plugin file found in a year-named subfolder of PathAddin, e.g. Tools.dll under 2021
            // gives (Tools, 2021); names reduces it to distinct plugin names, since one plugin can
            // appear once per version folder.
            var names = new List<string>();

            //сначала создаем список имен
            foreach (var np in namever)
            {
                if (!names.Contains(np.Name))
                    names.Add(np.Name);
            }

            //ищем есть ли в L_лист плагины по списку names, которых нет в namever - значит были удалены
            //добавим их в список namever
            foreach (var pl in names)
                foreach (var fils in lstnew)
                    if (fils.Name == pl)
                    {
                        // For each locally present plugin, every version the new list offers is
                        // added unless it is already there. For example, Tools installed only
                        // under 2021, with a list offering 2021 and 2022, adds (Tools, 2022), so
                        // that version is downloaded as a missing install.
                        var np = new NamesVersions();
                        np.Name = fils.Name;
                        np.Version = fils.Version;

                        bool IsFound = false;
                        foreach (var ver in namever)
                        {
                            if (ver.Name == np.Name && ver.Version == np.Version)
                            {
                                IsFound = true;
                                break;
                            }

                        }
                        if (!IsFound)
                            namever.Add(np);
                    }

            //Теперь проверяем даты
            var lstcopylist = new List<FileCopy>();
            // Decision per (name, version): no accepted section but a listed one means install;
            // both present means install only when the listed Date is later; absent from the new
            // list means nothing happens.
            foreach (var np in namever)
            {
                SectionIni secold = GetSectionByName(lstold, np.Name, np.Version);
                SectionIni secnew = GetSectionByName(lstnew, np.Name, np.Version);

                if (secold == null && secnew != null)
                {
                    //скачаем все по secnew
                    if (!GetFilesLocal(secnew, out sresult, lstcopylist, ini.URL))
                    {
                        // The failing package's message from GetFilesLocal is returned.
                        // Fcopylist.ini is not written, so files already downloaded for earlier
                        // packages stay in their Update_ folders unapplied.
                        return false;
                    }
                    // Each package name is reported once, even when several of its versions were
                    // downloaded.
                    if (!description.Notes.Contains(secnew.Name))
                        description.Notes.Add(secnew.Name);
                }
                if (secold != null && secnew != null)
                {
                    if (secold.Date < secnew.Date)
                    {
                        //скачаем все по secnew
                        if (!GetFilesLocal(secnew, out sresult, lstcopylist, ini.URL))
                        {
                            return false;
                        }
                        if(!description.Notes.Contains(secnew.Name))
                            description.Notes.Add(secnew.Name);
                    }
                }
            }

            //Выводим список файлов для копирования
            try
            {
                fileN = ProgramDir + FCopyName;
                // The list is written only when there is something to copy, so IsUpdateInProgress
                // stays false after an update with no changes.
                if (lstcopylist.Count > 0)
                {
                    using (StreamWriter writer = new StreamWriter(fileN))
                    {
                        foreach (var str in lstcopylist)
                        {
                            writer.WriteLine(str.FileS);
                            writer.WriteLine(str.FileD);
                        }
                    }
                }
            }
            catch
            {
                sresult = TR.GT("Ошибка при сохранении файла списка ") + FCopyName;
                return false;
            }

            if (lstcopylist.Count > 0)
            {

                // The copy is attempted at once. If a destination is locked, DoCopyUpdate returns
                // false and keeps Fcopylist.ini, so the copy can be retried later without
                // downloading again.
                if (!DoCopyUpdate(out sresult))
                {
                    return false;
                }

                sresult = TR.GT("Установлена последняя версия плагинов");
                isnewversion = 1;
                return true;
            }
            // Nothing was newer, so Flistnew.ini is not promoted and F_list.ini keeps its older
            // dates.
            sresult = "";
            return true;

        }

        /// <summary>
        /// True between an Update that queued copies and the DoCopyUpdate call that either finishes
        /// them or drops the list.
        /// </summary>
        public bool IsUpdateInProgress()
        {
            string ProgramDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
            string FCopyFile = ProgramDir + FCopyName;

            if (File.Exists(FCopyFile))
                return true;

            return false;

        }
        /// <summary>
        /// Returns true when there is no pending list. Lines are read as source/destination pairs;
        /// blank lines are skipped and a trailing unpaired line is ignored. A locked destination or
        /// any copy exception returns false and keeps the list. A missing source drops the list,
        /// skips promoting the new F_list.ini and returns false, so the next Update compares
        /// against the old dates and downloads again.
        /// </summary>
        public bool DoCopyUpdate(out string sresult)
        {
            sresult = "";
            string ProgramDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
            string fileN = ProgramDir + FCopyName;
            
            if (!File.Exists(fileN))
                return true;
            

            string line;
            int is1;

            string fS = "";
            string fD = "";

            var fc = new List<FileCopy>();
            using (StreamReader reader = new StreamReader(fileN))
            {
                // is1 is 1 while a source line is expected and 2 while its destination line is
                // expected.
                is1 = 1;
                while (!reader.EndOfStream)
                {
                    line = reader.ReadLine().Trim();
                    if (line.Length > 0)
                    {
                        if (is1 == 1)
                        {
                            fS = line;
                            is1 = 2;
                        }
                        else
                        {
                            fD = line;
                            is1 = 1;
                            var f = new FileCopy();
                            f.FileS = fS;
                            f.FileD = fD;
                            fc.Add(f);
                        }
                    }


                }

            }

            bool IsNewFlist = true;
            try
            {
                foreach (var fs in fc)
                {
                    if (File.Exists(fs.FileS))
                    {
                        FileInfo info = new FileInfo(fs.FileD);
                        // An existing destination is overwritten only when it can be opened
                        // exclusively; otherwise the host application has to be closed first.
                        // Files copied before the locked one stay copied and are copied again on
                        // the retry.
                        if (!File.Exists(fs.FileD) || (File.Exists(fs.FileD) && !IsFileLocked(info)))
                        {
                            // Destination folders, such as a version folder that is not installed
                            // yet, are created on demand.
                            line = Path.GetDirectoryName(fs.FileD);
                            if (!Directory.Exists(line))
                                Directory.CreateDirectory(line);

                            File.Copy(fs.FileS, fs.FileD, true);

                        }
                        else
                        {
                            sresult = TR.GT("Ошибка обновления. Закройте Revit");
                            return false;
                        }
                    }
                    else
                    {
                        // A vanished download folder means the queued set cannot be completed; the
                        // loop stops, but the list is still deleted below.
                        IsNewFlist = false;
                        sresult = TR.GT("Ошибка. Удалены файлы обновлений. Выполните обновление вручную");
                        break;
                    }
                }
            }
            catch
            {
                sresult = TR.GT("Ошибка обновления. Закройте Revit");
                return false;
            }
            try
            {
                // Reached after all copies or after a missing source; deleting the list ends the
                // in-progress state.
                File.Delete(fileN);
            }
            catch
            {
                sresult = TR.GT("Ошибка при удалении файла списка ") + FCopyName;
                return false;
            }

            //Копируем F_list .ini
            if (IsNewFlist)
            {
                // Promoting the downloaded list makes its dates the baseline for the next
                // comparison; a failure here is ignored and leaves the old baseline in place.
                fS = ProgramDir + FlistNameNew;
                fD = ProgramDir + FlistName;
                try
                {
                    File.Copy(fS, fD, true);
                }
                catch
                {

                }
            }
            if (IsNewFlist)
                sresult = TR.GT("Плагины установлены");

            return IsNewFlist;
        }

        /// <summary>
        /// Treats the file as locked when opening it for reading with FileShare.None raises
        /// IOException, which happens while another process holds it open; other exceptions
        /// propagate to the caller.
        /// </summary>
        private static bool IsFileLocked(FileInfo file)
        {
            if (file == null)
                return false; // файла нет

            try
            {
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None)) // проверка открытия
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                // файл занят
                return true;
            }

            //файл свободен
            return false;
        }
        /// <summary>
        /// Downloads one section into its own folder beside the assembly and appends
        /// source/destination pairs to list. The optional history file is best effort, and any
        /// failure there is ignored. A failed or empty download of a listed file returns false with
        /// the file's name in sresult, and entries added earlier stay in list.
        /// </summary>
        private static bool GetFilesLocal(SectionIni sec, out string sresult, List<FileCopy> list,string iniURL)
        {
            sresult = "";
            string ProgramDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
            // The folder name combines name, version and section date: Name Tools with Version
            // 2021 gives Update_Tools_2021 followed by _ddMMyyyy_HHmm. Each dated release gets its
            // own folder, and a rerun for the same release reuses it, replacing its files one by
            // one.
            string workdirectory = ProgramDir + "Update_" + sec.Name + "_" + sec.Version + sec.Date.ToString("_ddMMyyyy_HHmm");
            try
            {
                Directory.CreateDirectory(workdirectory);
            }
            catch
            {
                sresult = TR.GT("Ошибка создания каталога ") + workdirectory;
                return false;
            }
            workdirectory += @"\";
            string fileN;
            FileCopy fs;
            bool IsDownload;
            //Если указан HistoryURL - то скачаем файл истории
            if (sec.HistoryURL.Length > 0)
            {
                // The history file is installed as Name.txt next to the assembly.
                fileN = workdirectory + sec.Name + ".txt";
                try
                {
                    if (File.Exists(fileN))
                        File.Delete(fileN);

                    downloader.Download(iniURL + sec.HistoryURL, fileN);
                    var fiToolFile = new FileInfo(fileN);
                    IsDownload = true;
                    if (fiToolFile == null)
                        IsDownload = false;
                    if (fiToolFile.Length == 0)
                        IsDownload = false;

                    if (IsDownload)
                    {
                        fs = new FileCopy();
                        fs.FileS = fileN;
                        fs.FileD = ProgramDir + sec.Name+ ".txt";
                        list.Add(fs);
                    }
                }
                catch
                {
                }


            }

            string fPath;
            foreach (var fi in sec.Flist)
            {
                // Each download is stored under the file's own name. Its destination is
                // TranslatePath(Path), plus a backslash if one is missing, plus Name; e.g. Path
                // %AppData%\Addins\2021 and Name Tools.dll give the AppData value followed by
                // \Addins\2021\Tools.dll.
                fileN = workdirectory + fi.Name;
                try
                {
                    if (File.Exists(fileN))
                        File.Delete(fileN);

                    downloader.Download(iniURL + fi.URL, fileN);
                    var fiToolFile = new FileInfo(fileN);
                    IsDownload =true;
                    if (fiToolFile == null)
                        IsDownload = false;
                    if (fiToolFile.Length == 0)
                        IsDownload = false;

                    if (IsDownload)
                    {
                        fs = new FileCopy();
                        fs.FileS = fileN;
                        fPath = TranslatePath(fi.Path);
                        if(!fPath.EndsWith(@"\"))
                            fPath += @"\";
                        fs.FileD = fPath + fi.Name;
                        list.Add(fs);
                    }
                    else
                    {
                        sresult = TR.GT("Ошибка !!! Не удалось скачать файл ") + fi.Name;
                        return false;
                    }
                }
                catch
                {
                    sresult = TR.GT("Ошибка !!! Не удалось скачать файл ") + fi.Name;
                    return false;
                }

            }
            return true;

        }
        private static SectionIni GetSectionByName_old(List<SectionIni> list, string sname)
        {
            foreach (var sc in list)
            {
                if (sc.Name == sname)
                    return sc;
            }
            return null;
        }
        /// <summary>
        /// Returns the first section matching both the name and the exact version string. Null
        /// means "not installed" for the old list and "not offered" for the new one.
        /// </summary>
        private static SectionIni GetSectionByName(List<SectionIni> list, string sname,string sver)
        {
            foreach (var sc in list)
            {
                if (sc.Name == sname && sc.Version == sver)
                    return sc;
            }
            return null;
        }

        /// <summary>
        /// Expands only a leading %VAR% token, so %AppData%\X becomes the variable's value followed
        /// by \X. An unset variable contributes an empty string. Text without a leading % or
        /// without a closing % comes back trimmed but otherwise unchanged.
        /// </summary>
        public static string TranslatePath(string path)
        {
            string sPath = path.Trim();
            if (sPath.IndexOf('%') == 0)
            {
                int ii = sPath.IndexOf('%', 1);
                if (ii > 0)
                {
                    sPath =  Environment.GetEnvironmentVariable(sPath.Substring(1,ii-1)) +  sPath.Substring(ii+1);
                }
            }
            return sPath;
        }
        /// <summary>
        /// Lists file names without extension directly in path, ignoring version subfolders;
        /// returns an empty list when path does not exist.
        /// </summary>
        public static List<string> GetFileNames_old(string path, string mask)
        {
            var names = new List<string>();

            if (Directory.Exists(path))
            {

                var files = Directory.GetFiles(path, mask);

                foreach (var ff in files)
                {
                    names.Add(Path.GetFileNameWithoutExtension(ff));
                }

            }
            return names;
        }
        /// <summary>
        /// Scans only the first-level subfolders whose names DirValid accepts and lists the
        /// matching files in each, without recursion, as name/version pairs; a missing path yields
        /// an empty list.
        /// </summary>
        public static List<NamesVersions> GetFileNames(string path, string mask)
        {
            var names = new List<NamesVersions>();
            if (Directory.Exists(path))
            {
                NamesVersions namever;
                string vern;
                string namen;

                var directories = Directory.GetDirectories(path);
                foreach (var dir in directories)
                {
                    vern = Path.GetFileName(dir);
                    if (DirValid(vern))
                    {
                        var files = Directory.GetFiles(dir, mask);
                        foreach (var ff in files)
                        {
                            namen = Path.GetFileNameWithoutExtension(ff);
                            namever = new NamesVersions();
                            namever.Name = namen;
                            namever.Version = vern;

                            names.Add(namever);
                        }
                    }
                }

            }
            return names;
        }
        /// <summary>
        /// Accepts a folder name that parses as an integer from 2019 through 3000, such as 2021;
        /// names like 2018 or Common are skipped.
        /// </summary>
        private static bool DirValid(string s)
        {
            int ii;
            if (int.TryParse(s, out ii))
            {
                if (ii >= 2019 &&  ii <= 3000)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns an empty list when the file is missing. The text is cut at each [Section] marker
        /// and each piece at [File] markers. The first part holds the section's key=value lines,
        /// and each later part holds one file's Name, Path and URL. Keys must match exactly after
        /// the line is trimmed, and the value is everything after the first '=', so it may itself
        /// contain '='.
        /// </summary>
        public static List<SectionIni> ParseFlistIni(string sfile)
        {

            if (!File.Exists(sfile))
                return new List<SectionIni>();


            string content = System.IO.File.ReadAllText(sfile);
            string[] parts;
            var resultList = new List<SectionIni>();
            var tempList = new List<SectionIni>();


            foreach (string section in content.Split(new string[] { "[Section]" }, StringSplitOptions.RemoveEmptyEntries))
            {
                parts = section.Split(new string[] { "[File]" }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue; 

                string[] lines = parts[0].Split('\n');
                SectionIni si = new SectionIni();
                foreach(string line in lines)
                {
                    var sline = line.Trim().Replace("\r", "").Split(new[] { '=' }, 2);
                    if (sline.Length < 2) continue;
                    if (sline[0] == "Name")
                        si.Name = sline[1];
                    if (sline[0] == "Description")
                        si.Description = sline[1];
                    if (sline[0] == "Version")
                        si.Version = sline[1];
                    if (sline[0] == "HistoryURL")
                        si.HistoryURL = sline[1];
                    if (sline[0] == "Date")
                    {
                        DateTime dt;

                        System.Globalization.CultureInfo ru = System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU");
                        // Dates are parsed in Russian culture order, day.month.year with an
                        // optional time; an unparsable Date keeps the SectionIni default.
                        if (DateTime.TryParse(sline[1], ru, System.Globalization.DateTimeStyles.None, out dt))
                        {
                            si.Date = dt;
                        }
                    }
                }
                tempList.Clear();
                // A comma-separated Version expands into one SectionIni per trimmed value:
                // Version=2021, 2022 gives two entries sharing Name, Date and Description, with
                // %Version% in HistoryURL replaced by each value. An empty Version yields a single
                // entry with an empty version.
                foreach (string ver in si.Version.Split(','))
                {
                    string ss = ver.Trim();
                    var scc = new SectionIni();
                    scc.Date = si.Date;
                    scc.Description=si.Description;
                    scc.HistoryURL =  si.HistoryURL.Replace(sVersion, ss);
                    scc.Name = si.Name;
                    scc.Version = ss;
                    tempList.Add(scc);
                }


                // A section without a Name is discarded, including text before the first [Section]
                // marker when it has no Name line.
                if (si.Name.Length > 0)
                {
                    FileIni fi;
                    for (int ii = 1; ii < parts.Length; ii++)
                    {
                        fi = new FileIni(); 
                        foreach (string line in parts[ii].Split('\n'))
                        {
                            var sline = line.Trim().Replace("\r", "").Split(new[] { '=' }, 2);
                            if (sline.Length < 2) continue;
                            if (sline[0] == "Name")
                                fi.Name = sline[1];
                            if (sline[0] == "Path")
                                fi.Path = sline[1];
                            if (sline[0] == "URL")
                                fi.URL = sline[1];
                        }
                        // A file entry needs all three keys; incomplete entries are dropped.
                        if (fi.Name.Length > 0 && fi.Path.Length > 0 && fi.URL.Length > 0)
                        {
                            if (fi.Path.IndexOf(sVersion) >= 0 || fi.URL.IndexOf(sVersion) >= 0)
                            {
                                //в пути или в url используется %Version%, значит в файле указаны все возможные варианты
                                foreach(var tl in tempList)
                                {
                                    var fic = new FileIni();
                                    fic.Name = fi.Name;
                                    fic.Path = fi.Path.Replace(sVersion, tl.Version);
                                    fic.URL = fi.URL.Replace(sVersion, tl.Version);
                                    tl.Flist.Add(fic);
                                }
                            }
                            else
                            {
                                // Without the placeholder, a file belongs only to the version
                                // equal to the last segment of its Path; e.g. a Path ending in
                                // \2022 attaches it to the 2022 entry. If no entry has that
                                // version, the file is dropped.
                                string sver = Path.GetFileName(fi.Path);
                                foreach (var tl in tempList)
                                {
                                    if (tl.Version == sver)
                                    {
                                        var fic = new FileIni();
                                        fic.Name = fi.Name;
                                        fic.Path = fi.Path.Replace(sVersion, tl.Version);
                                        fic.URL = fi.URL.Replace(sVersion, tl.Version);
                                        tl.Flist.Add(fic);
                                        break;
                                    }
                                }

                            }
                        }


                    }
                    foreach (var tl in tempList)
                        resultList.Add(tl);
                }
            }
            

            return resultList;
           
        }
        /// <summary>
        /// Self-update of the executing assembly, driven by the list section whose Name equals the
        /// assembly's file name without extension. PlagMan_Update.txt beside the assembly holds the
        /// Name, Description and Date of the last installed manager. No info file, or an older or
        /// unparsable date there, triggers a download. On success a batch file replaces the files
        /// and the process ends; a download failure or any exception simply returns, so plugin
        /// updating continues.
        /// </summary>
        public static void UpdatePlugman(List<SectionIni> listnew, string iniURL)
        {
            string currentFilePath = Assembly.GetExecutingAssembly().Location;
            string updateInfoFile = Path.Combine(Path.GetDirectoryName(currentFilePath), "PlagMan_Update.txt");
            string mainFileName = Path.GetFileName(currentFilePath);
            string batchFilePath = Path.Combine(Path.GetDirectoryName(currentFilePath), Path.GetFileNameWithoutExtension(currentFilePath) + "Update.bat");
            string plug_man_name = Path.GetFileNameWithoutExtension(currentFilePath);
            SectionIni secold = null;
            SectionIni secnew = null;
            string sInfo;
            if (File.Exists(updateInfoFile))
            {
                CultureInfo ru = CultureInfo.CreateSpecificCulture("ru-RU");
                string[] lines = File.ReadAllText(updateInfoFile).Split('\n');
                secold = new SectionIni();
                foreach (var line in lines)
                {
                    var sline = line.Trim().Replace("\r", "").Split(new[] { '=' }, 2);
                    if (sline.Length < 2) continue;
                    if (sline[0] == "Name")
                        secold.Name = sline[1];
                    if (sline[0] == "Description")
                        secold.Description = sline[1];
                    if (sline[0] == "Date")
                    {
                        DateTime dt;

                        if (DateTime.TryParse(sline[1], ru, System.Globalization.DateTimeStyles.None, out dt))
                        {
                            secold.Date = dt;
                        }
                    }
                }
            }
            foreach (var sn in listnew)
            {
                if (sn.Name == plug_man_name)
                {
                    secnew = sn;
                    break;
                }
            }

            if (secnew != null)
            {
                // Version is cleared so that the work folder name carries no version, and '*' in a
                // Path stands for the assembly's own folder.
                secnew.Version = "";
                foreach (var fi in secnew.Flist)
                {
                    fi.Path = fi.Path.Replace("*", Path.GetDirectoryName(currentFilePath));
                }
            }
            var copyList = new List<FileCopy>();
            if (secold == null && secnew != null)
            {
                    if (!GetFilesLocal(secnew, out sInfo, copyList, iniURL)) return; // Идет с начала без записи
            }
            if (secold != null && secnew!=null)
            {
                if (secold.Date < secnew.Date)
                {
                    if (!GetFilesLocal(secnew, out sInfo, copyList, iniURL)) return; // Обновим с записью
                }
            }
            if (copyList.Count == 0) return;
            try
            {
                // Создаем пакетный файл в кодировке OEM, в которой его читает командная строка
                using (StreamWriter writer = new StreamWriter(File.Create(batchFilePath), System.Text.Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.OEMCodePage)))
                {
                    writer.WriteLine("@ECHO OFF");
                    writer.WriteLine("TIMEOUT /t 1 /nobreak > NUL");
                    writer.WriteLine("TASKKILL /IM \"{0}\" > NUL", mainFileName);

                    foreach (var fl in copyList)
                    {
                        // Paths are quoted so that spaces survive; the history .txt from
                        // GetFilesLocal is copied the same way as the program files.
                        writer.WriteLine("COPY /Y \"{0}\" \"{1}\"", fl.FileS, fl.FileD);
                    }
                    writer.WriteLine("DEL \"%~f0\" & START \"\" /B \"{0}\"", currentFilePath);
                }
                using(StreamWriter writer = new StreamWriter(updateInfoFile))
                {
                    // The date is written in the dd.MM.yyyy HH:mm form that the Russian-culture
                    // parse above reads back, recording secnew's date as installed before the
                    // batch runs.
                    writer.WriteLine("Name=" + secnew.Name);
                    writer.WriteLine("Description=" + secnew.Description);
                    writer.WriteLine("Date=" + secnew.Date.ToString("dd.MM.yyyy HH:mm"));
                }

                // После обновления основного файла запустится пакетный файл,
                // который завершит текущий процесс, переместит обновленный файл,
                // запустит обновленное приложение и удалит себя.
                Process.Start(new ProcessStartInfo(batchFilePath)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(currentFilePath)
                });
                // Завершаем текущий процесс главной программы
                Environment.Exit(0);
            }
            catch
            {

            }
        }

    }
    /// <summary>
    /// One version of one package from the list. A missing Date keeps the default, so two sections
    /// without dates compare equal and never trigger a date-based update.
    /// </summary>
    class SectionIni
    {
        public string Name = "";
        public string Description = "";
        public DateTime Date = new DateTime(2000, 1, 1);
        public string Version =  "";
        public string HistoryURL = "";

        public List<FileIni> Flist = new List<FileIni>();
    }
    /// <summary>
    /// Name is both the stored and the installed file name. Path is the destination folder and may
    /// use a leading %VAR%, %Version% or, for the manager, '*'. URL is the part appended to the
    /// base URL from Ini.
    /// </summary>
    class FileIni
    {
        public string Name = "";
        public string Path = "";
        public string URL = "";
    }

    /// <summary>
    /// FileS is the downloaded copy in an Update_ folder, and FileD is the installed location it is
    /// copied to.
    /// </summary>
    class FileCopy
    {
        public string FileS = "";
        public string FileD = "";
    }

    /// <summary>
    /// Version is the year-named folder in which the plugin file was found, or a version taken from
    /// the list.
    /// </summary>
    class NamesVersions 
    {
        public string Name="";
        public string Version = "";
    }
    /// <summary>
    /// Passed by ref to Update: Notes receives the name of each downloaded package once, and a
    /// forceupdate other than 0 ignores the accepted F_list.ini.
    /// </summary>
    public class Description
    {
        public List<string> Notes = new List<string>();
        public int forceupdate = 0;
    }
}
