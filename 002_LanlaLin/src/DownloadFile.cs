/*
 * Holds one WebClient for update downloads. A proxy set by SetProxy applies to every later
 * Download until UnSetProxy clears it, and Dispose releases the client.
 */
using System;
using System.Net;

namespace LanlaLin
{
    /// <summary>
    /// Скачивание файлов с сервера обновлений; при ошибке бросает исключение.
    /// </summary>
    public class DownloadFile : IDisposable
    {
        private readonly WebClient client = new WebClient();

        public void Download(string url, string file)
        {
            client.DownloadFile(url, file);
        }

        public void SetProxy(string server, int port, int isPassword, string login, string password)
        {
            WebProxy proxy = new WebProxy(server, port);
            // Credentials are attached only when isPassword is nonzero; otherwise the proxy is
            // used without a login.
            if (isPassword != 0) proxy.Credentials = new NetworkCredential(login, password);
            client.Proxy = proxy;
        }

        public void UnSetProxy()
        {
            client.Proxy = null;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
