// Stand-in for SQL Server (none can be had here). It speaks the part of TDS that this project's code
// sends through System.Data.SqlClient and keeps each database in its own SQLite file.
// Usage: SqlServerStandIn DATA_FOLDER CERT_PEM KEY_PEM LOGIN PASSWORD
namespace SqlServerStandIn
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading.Tasks;

    public static class Program
    {
        public const int Port = 1433;
        public const string InstanceName = "SQLEXPRESS";

        public static void Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn DATA_FOLDER CERT_PEM KEY_PEM LOGIN PASSWORD");
                Environment.Exit(2);
            }
            var databases = new Databases(args[0]);
            var certificate = X509Certificate2.CreateFromPemFile(args[1], args[2]);
            Task.Run(() => AnswerBrowser());

            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:{0}, instance {1} on UDP 127.0.0.1:1434, data in {2}", Port, InstanceName, args[0]);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var session = new TdsSession(client, databases, certificate, args[3], args[4]);
                Task.Run(() => session.Run());
            }
        }

        // SQL Server Browser: a request 0x04 + instance name is answered with the instance's TCP port.
        private static void AnswerBrowser()
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434)))
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] request = udp.Receive(ref from);
                    string instance = Encoding.ASCII.GetString(request, 1, request.Length - 1).TrimEnd('\0');
                    if (request[0] != 0x04 || !instance.Equals(InstanceName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    string text = string.Format("ServerName;{0};InstanceName;{1};IsClustered;No;Version;14.0.1000.169;tcp;{2};;",
                        Dns.GetHostName(), InstanceName, Port);
                    byte[] answer = new byte[3 + text.Length];
                    answer[0] = 0x05;
                    BitConverter.GetBytes((ushort)text.Length).CopyTo(answer, 1);
                    Encoding.ASCII.GetBytes(text).CopyTo(answer, 3);
                    udp.Send(answer, answer.Length, from);
                }
            }
        }
    }
}
