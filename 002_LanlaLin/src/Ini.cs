/*
 * Reads the update settings once, in the constructor, into public fields, passing a default as the
 * second argument of each Read. Proxy, Port and IsPassword go through Convert.ToInt32, so stored
 * text that is not a whole number makes the constructor throw FormatException.
 */
using System;

namespace LanlaLin
{
    /// <summary>
    /// Настройки обновления: читаются из файла настроек в папке DorriTia (тот же, что у HT).
    /// </summary>
    public class Ini
    {
        public int Proxy;
        public string Server;
        public int Port;
        public int IsPassword;
        public string Login;
        public string Password;
        public string URL;
        public string PathAddin;
        public string Mask;

        public Ini()
        {
            HT ht = new HT();
            Proxy = Convert.ToInt32(ht.Read("Proxy", "0"));
            Server = ht.Read("Server", "");
            Port = Convert.ToInt32(ht.Read("Port", "8080"));
            IsPassword = Convert.ToInt32(ht.Read("IsPassword", "0"));
            Login = ht.Read("Login", "");
            Password = ht.Read("Password", "");
            URL = ht.Read("URL", "http://localhost:8000/");
            // The default keeps %AppData% unexpanded.
            PathAddin = ht.Read("PathAddin", @"%AppData%\Autodesk\Revit\Addins");
            Mask = ht.Read("Mask", "*.addin");
        }
    }
}
