// Stand-in for the update server www.lockapp.example, which can't be had here. It listens on
// 127.0.0.1 as the HTTP proxy the settings program is pointed at (http_proxy=http://127.0.0.1:PORT),
// so each request line carries the whole URL. /custom/version/last.php?product=NAME answers the
// product's latest version from a data file (versions.txt beside it, read at each request);
// an unknown product or path gets 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace UpdateServer
{
    static class Program
    {
        /// <summary>
        /// UpdateServer PORT [DATAFILE]. Port 0 takes a free port; the port in use is printed.
        /// </summary>
        static void Main(string[] args)
        {
            string data = args.Length > 1 ? args[1]
                : Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "versions.txt");
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Serve(client.GetStream(), data);
                    }
                    catch (IOException e)
                    {
                        Console.Error.WriteLine("UpdateServer: " + e.Message);
                    }
                }
            }
        }

        static void Serve(NetworkStream stream, string data)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string request = reader.ReadLine();
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
            {
            }
            string[] parts = (request ?? "").Split(' ');
            Uri url;
            string body = null;
            if (parts.Length == 3 && parts[0] == "GET" && Uri.TryCreate(parts[1], UriKind.Absolute, out url)
                && url.AbsolutePath == "/custom/version/last.php")
                body = Latest(data, HttpUtility.ParseQueryString(url.Query)["product"]);
            Console.WriteLine(request + " -> " + (body != null ? 200 : 404));

            byte[] content = Encoding.UTF8.GetBytes(body ?? "Not found");
            string head = (body != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                + "\r\nContent-Type: " + (body != null ? "text/xml" : "text/plain")
                + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
        }

        /// <summary>
        /// The version XML for product from the data file, or null when the file lists none.
        /// </summary>
        static string Latest(string data, string product)
        {
            foreach (string line in File.ReadAllLines(data))
            {
                string[] v = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length < 4 || v[0].StartsWith("#") || v[0] != product)
                    continue;
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<version><mayor>" + v[1] + "</mayor><minor>" + v[2]
                    + "</minor><maintenance>" + v[3] + "</maintenance><rc>" + (v.Length > 4 ? v[4] : "") + "</rc></version>\n";
            }
            return null;
        }
    }
}
