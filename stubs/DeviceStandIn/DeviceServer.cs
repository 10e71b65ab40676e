// Stand-in for the cameras themselves (their hi3510 web interface and telnet console), which
// cannot be had here. HTTP on port 80 and telnet on port 23 of every local address, so each
// 127.x address answers as a device. Every request is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public class DeviceServer
    {
        private readonly Dictionary<string, string> _volumes = new Dictionary<string, string>();
        private readonly Dictionary<string, DateTime> _boot = new Dictionary<string, DateTime>();
        private readonly object _lock = new object();
        private readonly TextWriter _log;
        private readonly int _httpPort, _telnetPort;
        private TcpListener _http, _telnet;

        public DeviceServer(TextWriter log, int httpPort = 80, int telnetPort = 23)
        {
            _log = log;
            _httpPort = httpPort;
            _telnetPort = telnetPort;
        }

        public static void Main(string[] args)
        {
            TextWriter log = args.Length > 0 ? new StreamWriter(args[0], true) { AutoFlush = true } : Console.Out;
            new DeviceServer(TextWriter.Synchronized(log)).Start();
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _http = new TcpListener(IPAddress.Any, _httpPort);
            _telnet = new TcpListener(IPAddress.Any, _telnetPort);
            _http.Start();
            _telnet.Start();
            accept(_http, serveHttp);
            accept(_telnet, serveTelnet);
        }

        public void Stop()
        {
            _http.Stop();
            _telnet.Stop();
        }

        private void accept(TcpListener listener, Action<TcpClient> serve)
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => { try { using (client) serve(client); } catch (Exception) { } }) { IsBackground = true }.Start();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        private void log(string host, string text)
        {
            _log.WriteLine("{0:HH:mm:ss} {1} {2}", DateTime.Now, host, text);
        }

        private static string readLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r') line.Append((char)b);
            }
            return b < 0 && line.Length == 0 ? null : line.ToString();
        }

        private void serveHttp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            string host = ((IPEndPoint)client.Client.LocalEndPoint).Address.ToString();
            string request = readLine(stream);
            if (request == null) return;
            long length = 0;
            string header;
            while (!string.IsNullOrEmpty(header = readLine(stream)))
            {
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = long.Parse(header.Substring(15).Trim());
            }
            byte[] buffer = new byte[65536];
            long received = 0;
            for (int n; received < length && (n = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, length - received))) > 0; )
                received += n;
            string[] parts = request.Split(' ');
            string url = parts.Length > 1 ? parts[1] : "/";
            log(host, string.Format("HTTP {0} {1}{2}", parts[0], url, length > 0 ? string.Format(" ({0} bytes)", received) : ""));
            byte[] body = Encoding.UTF8.GetBytes(answer(host, url));
            byte[] head = Encoding.ASCII.GetBytes(string.Format(
                "HTTP/1.0 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", body.Length));
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }

        private string answer(string host, string url)
        {
            if (url.StartsWith("/web/")) url = url.Substring(4);
            string path = url.Split('?')[0];
            string query = url.Contains("?") ? url.Substring(url.IndexOf('?') + 1) : "";
            lock (_lock)
            {
                if (!_boot.ContainsKey(host)) _boot[host] = DateTime.Now;
                switch (path)
                {
                    case "/cgi-bin/hi3510/param.cgi":
                        if (query.Contains("cmd=getserverinfo"))
                            return string.Format("var startdate=\"{0:yyyy-MM-dd HH:mm:ss}\";\r\nvar hardVersion=\"V1.0\";\r\n", _boot[host]);
                        return "[Succeed]set ok.";
                    case "/cgi-bin/hi3510/getaudioin.cgi":
                    case "/cgi-bin/hi3510/getaudioout.cgi":
                        string volume;
                        _volumes.TryGetValue(host + direction(path), out volume);
                        return string.Format("var volume=\"{0}\";", volume ?? "0");
                    case "/cgi-bin/hi3510/setaudioin.cgi":
                    case "/cgi-bin/hi3510/setaudioout.cgi":
                        foreach (string pair in query.Split('&'))
                            if (pair.StartsWith("-volume=")) _volumes[host + direction(path)] = pair.Substring(8);
                        return "[Succeed]set ok.";
                    case "/cgi-bin/hi3510/reboot.cgi":
                        _boot[host] = DateTime.Now;
                        return "[Succeed]reboot.";
                    case "/cgi-bin/hi3510/sysreset.cgi":
                        _volumes.Remove(host + "in");
                        _volumes.Remove(host + "out");
                        _boot[host] = DateTime.Now;
                        return "[Succeed]reset.";
                    case "/cgi-bin/hi3510/upgrade.cgi":
                    case "/cgi-bin/hi3510/restore.cgi":
                        return "[Succeed]upload ok.";
                    default:
                        return "<html><body>IP Camera " + host + "</body></html>";
                }
            }
        }

        private static string direction(string path)
        {
            return path.Contains("audioin") ? "in" : "out";
        }

        private void serveTelnet(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            string host = ((IPEndPoint)client.Client.LocalEndPoint).Address.ToString();
            Action<string> send = text => { byte[] b = Encoding.ASCII.GetBytes(text); stream.Write(b, 0, b.Length); };
            // Any user name and password are accepted without a check, whereas a device's telnet
            // login rejects wrong credentials.
            send("login: ");
            string user = readLine(stream);
            send("password: ");
            readLine(stream);
            log(host, "TELNET login " + user);
            send("\r\n# ");
            string line;
            // Each line is only echoed back with a new prompt and no command runs. So "cat
            // /proc/version" prints no version, and "reboot" leaves the boot time that the HTTP
            // side reports unchanged, unlike a device console.
            while ((line = readLine(stream)) != null)
            {
                log(host, "TELNET " + line);
                send(line + "\r\n# ");
            }
        }
    }
}
