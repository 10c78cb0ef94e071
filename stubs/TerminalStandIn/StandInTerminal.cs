// Stand-in for the payment terminal (a device), not the real terminal: written for the tests
// and the example. It listens on 127.0.0.1 for the cash register (TimApi) like the terminal
// does, speaks Galtedex in "SIXml" frames, sends KeepAlive and TerminalStatus notifications
// and can answer the UDP discovery broadcast. What it answers is decided in TerminalDevice.cs.

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace TerminalStandIn
{
    public sealed class StandInTerminal : IDisposable
    {
        /// <summary>UDP port the stand-in listens on for "GalteDex / TerminalRequest" broadcasts.</summary>
        public const int DiscoveryRequestPort = 33334;
        /// <summary>UDP port the cash register listens on for the "TerminalInfo" answer.</summary>
        public const int DiscoveryAnswerPort = 33335;

        sealed class Connection
        {
            public TcpClient Client; public NetworkStream Stream; public string LocalIp;
            public readonly BlockingCollection<XmlDocument> Requests = new BlockingCollection<XmlDocument>();
            public readonly ManualResetEventSlim Cancel = new ManualResetEventSlim(false);
            public readonly object SendLock = new object();
        }

        readonly object gate = new object();
        readonly TerminalDevice device;
        readonly int requestedPort;
        readonly ManualResetEvent stopping = new ManualResetEvent(false);
        readonly List<Connection> connections = new List<Connection>();
        readonly List<Thread> threads = new List<Thread>();
        readonly List<string> receivedFunctions = new List<string>();
        readonly Dictionary<string, string> lastXml = new Dictionary<string, string>();
        TcpListener listener;
        Socket discovery;
        string lastStatus;
        int accepted;
        bool started, stopped;

        /// <param name="port">TCP port on 127.0.0.1; 0 picks a free port (see <see cref="Port"/>).</param>
        /// <param name="terminalId">Terminal id reported in the FeatureRequest response and on receipts.</param>
        public StandInTerminal(int port = 0, string terminalId = "21000001")
        {
            requestedPort = port;
            TerminalId = terminalId;
            device = new TerminalDevice(terminalId);
        }

        public string TerminalId { get; }
        /// <summary>The TCP port it listens on (known after <see cref="Start"/>).</summary>
        public int Port { get; private set; }
        /// <summary>How often a KeepAlive notification is sent on each connection (default 5 s; the library gives up after 22 s).</summary>
        public TimeSpan KeepAliveInterval { get; set; } = TimeSpan.FromSeconds(5);
        /// <summary>If set, financial transactions wait this long "for the card" first; a Cancel notification meanwhile aborts them (ResultCode 50).</summary>
        public TimeSpan TransactionDelay { get; set; } = TimeSpan.Zero;
        /// <summary>Optional trace of the traffic (one line per message).</summary>
        public Action<string> Log { get; set; }
        /// <summary>Number of TCP connections accepted so far.</summary>
        public int ConnectionsAccepted { get { lock (gate) return accepted; } }

        /// <summary>The Function attribute of every request and notification received, in order (KeepAlive included).</summary>
        public IReadOnlyList<string> ReceivedFunctions { get { lock (gate) return receivedFunctions.ToArray(); } }

        /// <summary>The XML of the last request/notification received with this Function, or null.</summary>
        public string LastRequestXml(string function) { lock (gate) return lastXml.TryGetValue(function, out var x) ? x : null; }

        /// <summary>Waits until a message with this Function has been received <paramref name="occurrences"/> times in total.</summary>
        public bool WaitForFunction(string function, TimeSpan timeout, int occurrences = 1)
        {
            var until = DateTime.UtcNow + timeout;
            lock (gate)
                while (receivedFunctions.Count(f => f == function) < occurrences)
                {
                    var left = until - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(gate, left)) return receivedFunctions.Count(f => f == function) >= occurrences;
                }
            return true;
        }

        public void Start()
        {
            lock (gate)
            {
                if (stopped) throw new ObjectDisposedException(nameof(StandInTerminal));
                if (started) throw new InvalidOperationException("Already started");
                listener = new TcpListener(IPAddress.Loopback, requestedPort);
                listener.Start();   // throws SocketException if the port is taken
                started = true;
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            }
            Spawn("accept", AcceptLoop);
            Spawn("keepalive", KeepAliveLoop);
        }

        /// <summary>
        /// Answers discovery broadcasts for its own <see cref="TerminalId"/>: binds UDP 0.0.0.0:33334 with ReuseAddress
        /// (several stand-ins can share it; a datagram to 127.255.255.255 only reaches a socket bound to 0.0.0.0) and answers
        /// loopback senders only, to &lt;sender&gt;:33335. Requests for other ids or from other machines are ignored.
        /// </summary>
        public void StartDiscovery()
        {
            lock (gate)
            {
                if (stopped) throw new ObjectDisposedException(nameof(StandInTerminal));
                if (discovery != null) return;
                var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                s.Bind(new IPEndPoint(IPAddress.Any, DiscoveryRequestPort));
                discovery = s;
            }
            Spawn("discovery", DiscoveryLoop);
        }

        /// <summary>The terminal drops every open TCP connection (it keeps listening). Like a real device it then rolls back
        /// a transaction waiting for Commit and forgets the login.</summary>
        public void CloseConnections()
        {
            Connection[] all;
            lock (gate) all = connections.ToArray();
            foreach (var c in all) Drop(c, "closed by the stand-in");
        }

        public void Stop()
        {
            lock (gate)
            {
                if (stopped) return;
                stopped = true;
            }
            stopping.Set();
            try { listener?.Stop(); } catch (SocketException) { }
            try { discovery?.Close(); } catch (SocketException) { }
            CloseConnections();
            Thread[] all;
            lock (gate) all = threads.ToArray();
            foreach (var t in all)
                if (t != Thread.CurrentThread) t.Join(TimeSpan.FromSeconds(5));
        }

        public void Dispose() => Stop();

        // ------------------------------------------------------------------ threads

        void Spawn(string name, ThreadStart body)
        {
            var t = new Thread(body) { IsBackground = true, Name = "StandIn " + name };
            lock (gate) { threads.RemoveAll(x => !x.IsAlive && x.ThreadState != ThreadState.Unstarted); threads.Add(t); }
            t.Start();
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                var c = new Connection { Client = client, Stream = client.GetStream(),
                    LocalIp = ((IPEndPoint)client.Client.LocalEndPoint).Address.ToString() };
                client.NoDelay = true;
                c.Stream.WriteTimeout = 5000;
                lock (gate)
                {
                    if (stopped) { client.Close(); return; }
                    connections.Add(c);
                    accepted++;
                }
                Trace("connection from " + client.Client.RemoteEndPoint);
                lock (gate)
                {
                    lastStatus = Text(device.StatusNotification());
                    Send(c, lastStatus);   // the terminal tells its status first
                }
                Spawn("reader", () => ReadLoop(c));
                Spawn("worker", () => WorkLoop(c));
            }
        }

        void KeepAliveLoop()
        {
            string keepAlive = Text(TerminalDevice.KeepAlive());
            while (!stopping.WaitOne(KeepAliveInterval))
            {
                Connection[] all;
                lock (gate) all = connections.ToArray();
                foreach (var c in all) Send(c, keepAlive);
            }
        }

        void ReadLoop(Connection c)
        {
            var buffer = new byte[8192];
            var pending = new List<byte>();
            string why = "closed by the cash register";
            try
            {
                int n;
                while ((n = c.Stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.AddRange(new ArraySegment<byte>(buffer, 0, n));
                    // frame: "SIXml", transport version 2, length (big endian, payload + 1), channel 1, payload
                    while (pending.Count >= 8)
                    {
                        if (Encoding.ASCII.GetString(pending.GetRange(0, 5).ToArray()) != "SIXml")
                            throw new InvalidDataException("frame does not start with SIXml");
                        int length = pending[6] << 8 | pending[7];
                        if (length < 1) throw new InvalidDataException("frame length 0");
                        if (pending.Count < 8 + length) break;
                        byte[] payload = pending.GetRange(9, length - 1).ToArray();
                        pending.RemoveRange(0, 8 + length);
                        Received(c, Encoding.ASCII.GetString(payload));
                    }
                }
            }
            catch (InvalidDataException e) { why = e.Message; }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Drop(c, why);
        }

        void Received(Connection c, string xml)
        {
            var doc = new XmlDocument();
            try { doc.LoadXml(xml); }
            catch (XmlException e) { Trace("<- unreadable XML (" + e.Message + "): " + xml); return; }
            var root = doc.DocumentElement;
            string fn = root.GetAttribute("Function");
            Trace("<- " + root.LocalName + " " + root.GetAttribute("FunctionGroup") + "/" + fn + " #" + root.GetAttribute("SequenceNumber"));
            lock (gate)
            {
                receivedFunctions.Add(fn);
                lastXml[fn] = xml;
                Monitor.PulseAll(gate);
            }
            if (root.LocalName == "Request")
            {
                // a Cancel that arrives from now on, even before the request is served, cancels this transaction
                if (TerminalDevice.IsFinancial(fn)) c.Cancel.Reset();
                try { c.Requests.Add(doc); } catch (InvalidOperationException) { }
            }
            else if (root.LocalName == "Notification" && fn == "Cancel")
                c.Cancel.Set();
            // KeepAlive and HoldCommit notifications need no answer
        }

        void WorkLoop(Connection c)
        {
            foreach (var doc in c.Requests.GetConsumingEnumerable())
            {
                try { Serve(c, doc.DocumentElement); }
                catch (Exception e) when (!(e is OutOfMemoryException)) { Trace("!! " + e); }
            }
        }

        void Serve(Connection c, XmlElement req)
        {
            string fn = req.GetAttribute("Function");
            bool financial = TerminalDevice.IsFinancial(fn);
            var delay = TransactionDelay;
            bool accepted;
            lock (gate) accepted = device.Check(req) == null;
            if (financial && delay > TimeSpan.Zero && accepted)   // "waiting for the card" only for what it would accept
            {
                lock (gate) { device.Busy = "WaitForCard"; PublishStatus(); }
                bool cancelled = c.Cancel.Wait(delay);
                lock (gate) device.Busy = null;
                if (cancelled)
                {
                    Trace("-> Response " + fn + " ResultCode " + TerminalDevice.CancelledByEcr + " (cancelled)");
                    lock (gate) { Send(c, Text(device.Error(req, TerminalDevice.CancelledByEcr, "Cancelled by the cash register"))); PublishStatus(); }
                    return;
                }
            }
            lock (gate)
            {
                if (financial && accepted) { device.Busy = "Processing"; PublishStatus(); device.Busy = null; }
                var response = device.Handle(req, c.LocalIp);
                Trace("-> Response " + fn + " ResultCode " + response.DocumentElement.GetAttribute("ResultCode"));
                Send(c, Text(response));
                PublishStatus();
            }
        }

        /// <summary>Sends a TerminalStatus notification to every connection if the status differs from the last one sent. Call under gate.</summary>
        void PublishStatus()
        {
            string status = Text(device.StatusNotification());
            if (status == lastStatus) return;
            lastStatus = status;
            foreach (var c in connections.ToArray()) Send(c, status);
        }

        void Send(Connection c, string xml)
        {
            byte[] payload = Encoding.ASCII.GetBytes(xml);
            int length = payload.Length + 1;
            if (length > 0xFFFF) throw new InvalidOperationException("message too long for one frame");
            var frame = new byte[8 + length];
            Encoding.ASCII.GetBytes("SIXml").CopyTo(frame, 0);
            frame[5] = 2;
            frame[6] = (byte)(length >> 8);
            frame[7] = (byte)length;
            frame[8] = 1;
            payload.CopyTo(frame, 9);
            try
            {
                lock (c.SendLock) c.Stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                Drop(c, "send failed");
            }
        }

        void Drop(Connection c, string why)
        {
            lock (gate)
            {
                if (!connections.Remove(c)) return;
                if (connections.Count == 0) { device.ConnectionLost(); lastStatus = null; }
            }
            Trace("connection dropped: " + why);
            try { c.Client.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            c.Client.Close();
            c.Requests.CompleteAdding();
            c.Cancel.Set();
        }

        void DiscoveryLoop()
        {
            var buffer = new byte[1024];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try { n = discovery.ReceiveFrom(buffer, ref from); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { if (stopping.WaitOne(0)) return; continue; }
                var sender = (IPEndPoint)from;
                if (!IPAddress.IsLoopback(sender.Address)) continue;   // nothing may leave this machine
                string[] lines = Encoding.ASCII.GetString(buffer, 0, n).Split("\r\n");
                if (lines.Length < 3 || lines[0] != "GalteDex" || lines[1] != "TerminalRequest") continue;
                string id = lines.Where(l => l.StartsWith("TID:", StringComparison.Ordinal)).Select(l => l.Substring(4).Trim()).FirstOrDefault();
                if (id != TerminalId) continue;   // like a real terminal: only its own id
                string answer = "GalteDex\r\nTerminalInfo\r\nTID: " + id + "\r\nIP: 127.0.0.1\r\nPort: " + Port + "\r\n";
                Trace("<- discovery request for TID " + id + " from " + sender + ", answering with port " + Port);
                try { discovery.SendTo(Encoding.ASCII.GetBytes(answer), new IPEndPoint(sender.Address, DiscoveryAnswerPort)); }
                catch (SocketException e) { Trace("!! discovery answer failed: " + e.Message); }
                catch (ObjectDisposedException) { return; }
            }
        }

        static string Text(XmlDocument doc) => Encoding.ASCII.GetString(TerminalDevice.Serialize(doc));

        void Trace(string line) => Log?.Invoke(line);
    }
}
