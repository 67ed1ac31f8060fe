// STAND-IN for the account server (https://playlists.example), the version check
// (http://www.playlists.example) and the vendor's install notices (http://vendor.example), none
// of which can be had here. The program reaches it as its HTTP proxy: a run sets http_proxy to
// http://127.0.0.1:<port>, a test sets WebRequest.DefaultWebProxy. It answers from
// PlaylistsServer.data beside it, tunnels CONNECT playlists.example:443 into TLS with its own
// self-signed certificate (playlists.example.pfx), and prints each report and notice and writes
// it to PlaylistsServer.log beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using FendaNia;

namespace PlaylistsServer
{
    public class Server
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string LogPath = Path.Combine(Folder, "PlaylistsServer.log");
        public static readonly string CertificatePath = Path.Combine(Folder, "playlists.example.pfx");
        public const string CertificatePassword = "playlists";

        static readonly object logLock = new object();
        static X509Certificate2 certificate;
        static int latestVersion;
        static readonly List<string[]> accounts = new List<string[]>();

        /// <summary>
        /// Usage: PlaylistsServer.exe port
        /// </summary>
        public static void Main(string[] args)
        {
            TcpListener listener = Start(int.Parse(args[0]));
            Console.WriteLine("Stand-in server: http_proxy=http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on the loopback port (0 picks a free one) and serves each connection on its own
        /// thread.
        /// </summary>
        public static TcpListener Start(int port)
        {
            certificate = new X509Certificate2(CertificatePath, CertificatePassword);
            accounts.Clear();
            // Lines: "latest NN", or "account user password memberId playlistId id|name~id|name".
            foreach (string line in File.ReadAllLines(Path.Combine(Folder, "PlaylistsServer.data")))
            {
                string[] fields = line.Split(new[] { ' ' }, 6);
                if (fields[0] == "latest")
                {
                    latestVersion = int.Parse(fields[1]);
                }
                else if (fields[0] == "account")
                {
                    accounts.Add(fields);
                }
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread acceptor = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                    // The listener was stopped.
                }
            });
            acceptor.IsBackground = true;
            acceptor.Start();
            return listener;
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    string[] request = ReadHead(stream);
                    if (request[0] == "CONNECT")
                    {
                        if (request[1] != Root_Settings.HOST_NAME + ":443")
                        {
                            Reply(stream, "404 Not Found", "");
                            return;
                        }
                        Send(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        SslStream tls = new SslStream(stream);
                        tls.AuthenticateAsServer(certificate);
                        stream = tls;
                        request = ReadHead(stream);
                        request[1] = "https://" + Root_Settings.HOST_NAME + request[1];
                    }

                    Uri uri = new Uri(request[1]);
                    string body = Answer(uri.Scheme + "://" + uri.Host + uri.AbsolutePath, Query(uri.Query));
                    Reply(stream, body == null ? "404 Not Found" : "200 OK", body ?? "");
                }
                catch (Exception exception)
                {
                    Console.WriteLine("Stand-in server: " + exception.Message);
                }
            }
        }

        /// <summary>
        /// The body for a request, or null for 404.
        /// </summary>
        static string Answer(string address, Dictionary<string, string> query)
        {
            const string Account = "https://" + Root_Settings.HOST_NAME + "/HypDesktop/dAccount/";
            const string Playlists = "https://" + Root_Settings.HOST_NAME + "/HypDesktop/dPlaylists/GetUserPlaylists/";

            if (address == Account + "Login")
            {
                string[] account = AccountOf(Get(query, "GUID"));
                return account == null ? "Wrong user name or password." : "SUCCESS|" + account[3] + "|" + account[4] + "|" + account[1];
            }
            if (address.StartsWith(Playlists))
            {
                string[] account = AccountOf(Get(query, "GUID"));
                return account != null && account[3] == address.Substring(Playlists.Length) ? account[5] : "";
            }
            if (address == Account + "Exception")
            {
                Log("EXCEPTION " + Get(query, "EXC"));
                return "OK";
            }
            if (address == "http://www.playlists.example/Acct/Interface/VersionCheck.aspx")
            {
                int version;
                return int.TryParse(Get(query, "Version"), out version) && version < latestVersion ? "TRUE NEW VERSION" : "FALSE";
            }
            if (address == "http://vendor.example/Desktop/dAccount/InsUnins")
            {
                Log("NOTICE " + Get(query, "ActionType"));
                return "OK";
            }
            return null;
        }

        /// <summary>
        /// The account whose GUID this is: "user~" + EncryptString(user, password).
        /// </summary>
        static string[] AccountOf(string guid)
        {
            foreach (string[] account in accounts)
            {
                if (guid == account[1] + "~" + EncryptionManager.EncryptString(account[1], account[2]))
                {
                    return account;
                }
            }
            return null;
        }

        static Dictionary<string, string> Query(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                if (parts.Length == 2)
                {
                    values[parts[0]] = Uri.UnescapeDataString(parts[1]);
                }
            }
            return values;
        }

        static string Get(Dictionary<string, string> query, string name)
        {
            string value;
            return query.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>
        /// Reads the request line and headers; returns the request line's method and target.
        /// </summary>
        static string[] ReadHead(Stream stream)
        {
            string requestLine = ReadLine(stream);
            while (ReadLine(stream) != "")
            {
            }
            return requestLine.Split(' ');
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            if (b == -1 && line.Length == 0)
            {
                throw new IOException("The connection closed.");
            }
            return line.ToString();
        }

        static void Reply(Stream stream, string status, string body)
        {
            byte[] content = Encoding.UTF8.GetBytes(body);
            Send(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }

        static void Send(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        static void Log(string record)
        {
            lock (logLock)
            {
                Console.WriteLine(record);
                File.AppendAllText(LogPath, DateTime.Now.ToString("s") + " " + record + Environment.NewLine);
            }
        }
    }
}
