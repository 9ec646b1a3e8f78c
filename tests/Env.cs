using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Autodesk.Navisworks.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared test setup: a settings folder of the tests' own (XDG_CONFIG_HOME), message boxes that
/// only record their text, the sample model, and the stand-in SQL Server on a free port.
/// </summary>
static class Env
{
    public static readonly string Root = AppDomain.CurrentDomain.BaseDirectory;
    public static readonly string Temp = Path.Combine(Path.GetTempPath(), "MireVoTests_" + Guid.NewGuid().ToString("N"));
    static Process sqlServer;
    static string connection;

    static Env()
    {
        while (!Directory.Exists(Path.Combine(Root, "stubs"))) Root = Path.GetDirectoryName(Root.TrimEnd('/'));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Temp, "config"));
        Directory.CreateDirectory(DorriTia);
        System.Windows.MessageBox.Silent = true;
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (sqlServer != null && !sqlServer.HasExited) sqlServer.Kill(); };
    }

    public static string DorriTia => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DorriTia");
    public static string Message => System.Windows.MessageBox.LastText;

    public static string NewFolder(string name)
    {
        string path = Path.Combine(Temp, name + "_" + Guid.NewGuid().ToString("N").Substring(0, 6));
        Directory.CreateDirectory(path);
        return path;
    }

    public static void Language(string language) => new LanlaLin.HT().SetLan(language);

    public static void OpenSampleModel()
    {
        Language("RU");
        Application.ActiveDocument = new Document();
        Application.ActiveDocument.OpenFile(Path.Combine(Root, "stubs", "Navisworks", "SampleModel.xml"));
    }

    public static object Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

    public static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Server, port and login of the stand-in SQL Server, started once for all tests.</summary>
    public static string SqlServer()
    {
        if (connection != null) return connection;
        int port = FreePort();
        sqlServer = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Root, "stubs", "sqlserver", "server.py")}\" --port {port} --user sa --password secret --data \"{NewFolder("sql")}\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        });
        sqlServer.StandardOutput.ReadLine();
        return connection = "127.0.0.1:" + port;
    }
}
