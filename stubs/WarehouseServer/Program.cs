// Stand-in for the warehouse server, written from the client's callers.
// Usage: LANG=ja_JP.SJIS mono WarehouseServer.exe [port (12001)] [data file (data.txt beside the exe, else ./data.txt)]
using System;
using System.IO;
using System.Threading;

namespace WarehouseServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12001;
            string beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.txt");
            string dataFile = args.Length > 1 ? args[1] : File.Exists(beside) ? beside : "data.txt";
            var server = new Server(dataFile);
            server.Start(port);
            Console.WriteLine("data " + Path.GetFullPath(dataFile) + ", journal " + server.Data.JournalPath);
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
