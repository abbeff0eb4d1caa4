// Stand-in for the warehouse server, written from the client's callers: src/HTdevProj/PackLayer.cs,
// src/HTdevProj/DataLinkLayer.cs and src/Tool/JwSocket.cs. Where this and the client differ, the client wins.
//
// Each job's messages live in their own file as `partial class Server` with one method marked [Handlers]
// that registers its request IDs with On("0031", OpenReceivingSlip); the constructor calls every such method.
// Handlers run one at a time (under one lock), so they may read and change Data freely.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace WarehouseServer
{
    /// <summary>Marks a Server method that registers one job's handlers with On(id, handler).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class HandlersAttribute : Attribute { }

    public partial class Server
    {
        /// <summary>Request ID (4 digits) to handler; a handler returns a whole reply frame (see Request.Reply).</summary>
        public readonly Dictionary<string, Func<Request, string>> Handlers = new Dictionary<string, Func<Request, string>>();
        public Data Data { get; }
        /// <summary>The bound port, known after Start (Start(0) picks a free one).</summary>
        public int Port { get; private set; }

        TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly object gate = new object();
        // The last request frame and reply per terminal (mac). The client resends a request unchanged when it
        // gets no usable reply (also over a new connection); a resend gets the same reply and posts nothing twice.
        readonly Dictionary<string, KeyValuePair<string, string>> last = new Dictionary<string, KeyValuePair<string, string>>();

        public Server(string dataFile, string journalFile = null) : this(new Data(dataFile, journalFile)) { }

        public Server(Data data)
        {
            Data = data;
            var registrars = typeof(Server).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.IsDefined(typeof(HandlersAttribute), false)).OrderBy(m => m.Name);
            foreach (var m in registrars)
                m.Invoke(this, null);
        }

        /// <summary>Registers the handler of one request ID; a second handler for the same ID is an error.</summary>
        public void On(string id, Func<Request, string> handler)
        {
            if (Handlers.ContainsKey(id))
                throw new InvalidOperationException("two handlers for request " + id);
            Handlers[id] = handler;
        }

        /// <summary>Records an accepted post: a journal line with the time, the request ID and the body.</summary>
        public void Journal(Request r) => Data.Journal(r.ID + "\t" + r.Body.Replace("\n", "\\n"));

        /// <summary>Listens on 127.0.0.1:port; every connection is served by its own thread.</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var l = listener;
            new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "accept" }.Start();
        }

        public void Stop()
        {
            listener?.Stop();
            lock (clients)
            {
                foreach (var c in clients) c.Close();
                clients.Clear();
            }
        }

        void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); }
                catch (Exception) { return; }   // Stop() closed the listener
                lock (clients) clients.Add(c);
                new Thread(() => Serve(c)) { IsBackground = true, Name = "connection" }.Start();
            }
        }

        void Serve(TcpClient c)
        {
            var buffer = new List<byte>();
            var chunk = new byte[4096];
            try
            {
                var stream = c.GetStream();
                int n;
                while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    buffer.AddRange(chunk.Take(n));
                    Request r;
                    while ((r = Request.Take(buffer)) != null)
                    {
                        byte[] reply = Sjis.Enc.GetBytes(Answer(r));
                        stream.Write(reply, 0, reply.Length);   // one write: the client reads once
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (clients) clients.Remove(c);
                c.Close();
            }
        }

        /// <summary>The reply frame to one request; unknown IDs, failing handlers and oversized replies get 1099.</summary>
        public string Answer(Request r)
        {
            lock (gate)
            {
                KeyValuePair<string, string> prev;
                if (last.TryGetValue(r.Mac, out prev) && prev.Key == r.Raw)
                {
                    Console.WriteLine(r.ID + ": repeated, same reply again");
                    return prev.Value;
                }
                string reply;
                Func<Request, string> handler;
                if (!Handlers.TryGetValue(r.ID, out handler))
                {
                    Console.WriteLine(r.ID + ": no handler, answered 1099; body \"" + r.Body.Replace("\n", "\\n") + "\"");
                    reply = r.Nothing();
                }
                else
                {
                    try
                    {
                        reply = handler(r);
                        int bytes = Sjis.Len(reply);
                        if (bytes > Request.MaxFrame)
                            throw new InvalidOperationException("reply of " + bytes + " bytes, the client reads " + Request.MaxFrame);
                        Console.WriteLine(r.ID + " -> " + Sjis.Slice(reply, 8, 4) + " (" + bytes + " bytes)");
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(r.ID + ": " + e.Message + "; answered 1099");
                        reply = r.Nothing();
                    }
                }
                last[r.Mac] = new KeyValuePair<string, string>(r.Raw, reply);
                return reply;
            }
        }
    }
}
