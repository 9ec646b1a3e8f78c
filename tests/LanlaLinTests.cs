using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using LanlaLin;
using Xunit;

/// <summary>Plain files served over HTTP on a free loopback port, as the update server serves them.</summary>
sealed class UpdateServer : IDisposable
{
    public readonly string Root = Env.NewFolder("server");
    public readonly string Url;
    readonly Process process;

    public UpdateServer()
    {
        int port = Env.FreePort();
        Url = "http://127.0.0.1:" + port + "/";
        process = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory \"{Root}\"") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", port)) return; }
            catch (SocketException) { System.Threading.Thread.Sleep(100); }
        }
    }

    public void Put(string path, string text)
    {
        path = Path.Combine(Root, path);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    public void Dispose() => process.Kill();
}

public class LanlaLinTests : IDisposable
{
    static readonly string ProgramDir = Path.GetDirectoryName(typeof(UpdatePlug).Assembly.Location);
    readonly string addins = Env.NewFolder("addins");

    public LanlaLinTests()
    {
        foreach (string file in new[] { "F_list.ini", "Flistnew.ini", "Fcopylist.ini", "PlagMan_Update.txt", "LanlaLinUpdate.bat", "Plug.txt" })
            File.Delete(Path.Combine(ProgramDir, file));
        foreach (string dir in Directory.GetDirectories(ProgramDir, "Update_*")) Directory.Delete(dir, true);
        Settings(("Language", "RU"), ("Proxy", "0"), ("PathAddin", addins), ("Mask", "*.addin"), ("URL", "http://127.0.0.1:" + Env.FreePort() + "/"));
    }

    public void Dispose() => Env.Language("RU");

    static void Settings(params (string key, string value)[] values)
    {
        var ht = new HT();
        foreach (var (key, value) in values) ht.Write(key, value);
    }

    static string Run(params string[] args)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { typeof(HT).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    string Flist(string date, string extra = "") =>
        "[Section]\nName=Plug\nDescription=Тестовый плагин\nVersion=2022,2023\nDate=" + date + "\nHistoryURL=Plug/history.txt\n" +
        "[File]\nName=Plug.dll\nPath=" + addins + "/%Version%\nURL=Plug/%Version%/Plug.dll\n" +
        "[File]\nName=Plug.addin\nPath=" + addins + "/%Version%\nURL=Plug/Plug.addin\n" + extra;

    UpdateServer ServerWithPlug(string date)
    {
        var server = new UpdateServer();
        server.Put("F_list.ini", Flist(date));
        server.Put("Plug/2022/Plug.dll", "dll 2022");
        server.Put("Plug/2023/Plug.dll", "dll 2023");
        server.Put("Plug/Plug.addin", "addin");
        server.Put("Plug/history.txt", "история");
        Settings(("URL", server.Url));
        Directory.CreateDirectory(Path.Combine(addins, "2022"));
        File.WriteAllText(Path.Combine(addins, "2022", "Plug.addin"), "old");
        return server;
    }

    [Fact]
    public void UpdateInstallsEveryVersionOnceAndAgainOnlyWhenNewerOrForced()
    {
        using (var server = ServerWithPlug("01.03.2026 10:00"))
        {
            string output = Run();
            Assert.Contains("Установлена последняя версия плагинов", output);
            Assert.Contains("Plug", output.Split('\n').Select(l => l.Trim()));
            Assert.Equal("dll 2022", File.ReadAllText(Path.Combine(addins, "2022", "Plug.dll")));
            Assert.Equal("dll 2023", File.ReadAllText(Path.Combine(addins, "2023", "Plug.dll")));
            Assert.Equal("addin", File.ReadAllText(Path.Combine(addins, "2023", "Plug.addin")));
            Assert.Equal("история", File.ReadAllText(Path.Combine(ProgramDir, "Plug.txt")));
            Assert.Equal(File.ReadAllText(Path.Combine(server.Root, "F_list.ini")), File.ReadAllText(Path.Combine(ProgramDir, "F_list.ini")));

            File.Delete(Path.Combine(addins, "2023", "Plug.dll"));
            output = Run();
            Assert.DoesNotContain("Plug", output);
            Assert.False(File.Exists(Path.Combine(addins, "2023", "Plug.dll")));

            server.Put("F_list.ini", Flist("02.03.2026 10:00"));
            Assert.Contains("Plug", Run());
            Assert.True(File.Exists(Path.Combine(addins, "2023", "Plug.dll")));

            File.Delete(Path.Combine(addins, "2023", "Plug.dll"));
            Assert.Contains("Plug", Run("force"));
            Assert.True(File.Exists(Path.Combine(addins, "2023", "Plug.dll")));
        }
        Assert.Contains("Ошибка !!! Не удалось скачать файл описания обновлений", Run());
    }

    [Fact]
    public void FlistVersionsExpandAndOlderOrEqualDatesDoNothing()
    {
        string file = Path.Combine(Env.NewFolder("flist"), "F_list.ini");
        File.WriteAllText(file, Flist("01.03.2026 10:00", "[File]\nName=Only2023.dll\nPath=C:\\Addins\\2023\nURL=Plug/Only2023.dll\n"));
        var sections = UpdatePlug.ParseFlistIni(file);
        Assert.Equal(new[] { "2022", "2023" }, sections.Select(s => s.Version));
        Assert.Equal(new DateTime(2026, 3, 1, 10, 0, 0), sections[0].Date);
        Assert.Equal(new[] { "Plug.dll", "Plug.addin" }, sections[0].Flist.Select(f => f.Name));
        Assert.Equal(new[] { addins + "/2023", "Plug/2023/Plug.dll" }, new[] { sections[1].Flist[0].Path, sections[1].Flist[0].URL });
        Assert.Equal(new[] { "Plug.dll", "Plug.addin", "Only2023.dll" }, sections[1].Flist.Select(f => f.Name));

        using (ServerWithPlug("01.03.2026 10:00"))
        {
            File.WriteAllText(Path.Combine(ProgramDir, "F_list.ini"), Flist("05.03.2026 10:00"));
            var description = new Description();
            Assert.True(new UpdatePlug().Update(out string result, out int isNew, ref description));
            Assert.Equal(0, isNew);
            Assert.Empty(description.Notes);
            Assert.False(Directory.Exists(Path.Combine(addins, "2023")));
        }
    }

    [Fact]
    public void InterruptedUpdateIsFinishedOnTheNextStartOrReportedWhenItsFilesAreGone()
    {
        string source = Path.Combine(Env.NewFolder("update"), "Plug.dll");
        string target = Path.Combine(addins, "2024", "Plug.dll");
        File.WriteAllText(source, "new");
        File.WriteAllText(Path.Combine(ProgramDir, "Fcopylist.ini"), source + "\n" + target + "\n");
        Assert.Contains("Плагины установлены", Run());
        Assert.Equal("new", File.ReadAllText(target));
        Assert.False(File.Exists(Path.Combine(ProgramDir, "Fcopylist.ini")));

        File.WriteAllText(Path.Combine(ProgramDir, "Fcopylist.ini"), source + "_нет\n" + target + "\n");
        Assert.Contains("Ошибка. Удалены файлы обновлений. Выполните обновление вручную", Run());
    }

    [Fact]
    public void ManagerSectionDownloadsItsOwnFilesAndWritesTheBatchFileOnlyWhenAllAreDownloaded()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            using (var server = ServerWithPlug("01.03.2026 10:00"))
            {
                server.Put("F_list.ini", "[Section]\nName=LanlaLin\nVersion=1.1\nDate=01.03.2026 10:00\n[File]\nName=LanlaLin.exe\nPath=*\nURL=LanlaLin/%Version%/LanlaLin.exe\n" +
                    "[File]\nName=Справка.txt\nPath=*\nURL=LanlaLin/%Version%/Справка.txt\n");
                server.Put("LanlaLin/1.1/LanlaLin.exe", "new manager");
                Run();
                Assert.False(File.Exists(Path.Combine(ProgramDir, "LanlaLinUpdate.bat")));
                Assert.False(File.Exists(Path.Combine(ProgramDir, "PlagMan_Update.txt")));

                server.Put("LanlaLin/1.1/Справка.txt", "справка");
                Run();
                string batch = File.ReadAllText(Path.Combine(ProgramDir, "LanlaLinUpdate.bat"), Encoding.GetEncoding(866));
                string downloaded = ProgramDir + "\\Update_LanlaLin__01032026_1000\\";
                Assert.Equal("new manager", File.ReadAllText(downloaded + "LanlaLin.exe"));
                Assert.Contains("COPY /Y \"" + downloaded + "LanlaLin.exe\" \"" + ProgramDir + "\\LanlaLin.exe\"", batch);
                Assert.Contains("COPY /Y \"" + downloaded + "Справка.txt\" \"" + ProgramDir + "\\Справка.txt\"", batch);
                Assert.Contains("Name=LanlaLin", File.ReadAllText(Path.Combine(ProgramDir, "PlagMan_Update.txt")));
            }
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void DownloadsGoThroughTheProxyWithItsLogin()
    {
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        var requests = new List<string>();
        var serve = Task.Run(() =>
        {
            for (int i = 0; i < 2; i++)
                using (var client = proxy.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var request = new StringBuilder();
                    for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine()) request.AppendLine(line);
                    requests.Add(request.ToString());
                    string reply = i == 0
                        ? "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"proxy\"\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"
                        : "HTTP/1.1 200 OK\r\nContent-Length: 9\r\nConnection: close\r\n\r\n; nothing";
                    byte[] bytes = Encoding.ASCII.GetBytes(reply);
                    stream.Write(bytes, 0, bytes.Length);
                }
        });
        Settings(("URL", "http://updates.invalid/"), ("Proxy", "1"), ("Server", "127.0.0.1"), ("Port", ((IPEndPoint)proxy.LocalEndpoint).Port.ToString()),
            ("IsPassword", "1"), ("Login", "user"), ("Password", "pass"));
        try
        {
            var description = new Description();
            Assert.True(new UpdatePlug().Update(out string result, out int isNew, ref description));
            Assert.True(serve.Wait(10000));
        }
        finally
        {
            proxy.Stop();
            Settings(("Proxy", "0"));
        }
        Assert.StartsWith("GET http://updates.invalid/F_list.ini HTTP/1.1", requests[0]);
        Assert.Contains("Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("user:pass")), requests[1]);
    }

    [Fact]
    public void NewerTranslationsAreDownloadedAndUsedForTheManagersMessages()
    {
        using (var server = new UpdateServer())
        {
            server.Put("DorriTia/Translate/VersionTranslate.txt", "5");
            server.Put("DorriTia/Translate/BimLang_EN.xml", "<document><item><key>Ошибка !!! Не удалось скачать файл описания обновлений</key><value>Error !!! Could not download the update list</value></item></document>");
            server.Put("DorriTia/Translate/BimLang_SP.xml", "<document></document>");
            File.WriteAllText(Path.Combine(Env.DorriTia, "VersionTranslate.txt"), "4");
            Settings(("URL", server.Url), ("Language", "EN"));
            Assert.Contains("Error !!! Could not download the update list", Run());
            Assert.True(File.Exists(Path.Combine(Env.DorriTia, "BimLang_SP.xml")));
            File.Delete(Path.Combine(Env.DorriTia, "BimLang_EN.xml"));
        }
    }
}
