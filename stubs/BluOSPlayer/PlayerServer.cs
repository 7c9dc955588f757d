// Stand-in for BluOS player devices: serves each named player's HTTP API on 127.0.0.1, the n-th (from 0) on port
// 11000 + 10 × n, and prints where each listens and each command it gets. It answers LSDP player queries on UDP port
// 11430 with an announce for each player, broadcast to 127.255.255.255, and announces once when it starts. Tests
// start it in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace BluOSPlayer
{
    public class PlayerServer : IDisposable
    {
        private readonly List<Player> players = new List<Player>();
        private readonly List<HttpListener> listeners = new List<HttpListener>();
        private static readonly byte[] Header = { 6, (byte)'L', (byte)'S', (byte)'D', (byte)'P', 1 };
        /// <summary>
        /// Announces go to the loopback broadcast address, so only programs on this machine hear
        /// them, unlike real players, which announce on their network.
        /// </summary>
        private static readonly IPEndPoint Broadcast = new IPEndPoint(IPAddress.Parse("127.255.255.255"), 11430);

        private readonly TextWriter log;
        private readonly UdpClient lsdp = new UdpClient();

        /// <summary>
        /// Starts a player for each name; a name ending in ":fixed" is a fixed-volume player.
        /// </summary>
        public PlayerServer(IEnumerable<string> names, TextWriter log)
        {
            this.log = TextWriter.Synchronized(log);
            foreach (string spec in names)
            {
                bool fixedVolume = spec.EndsWith(":fixed");
                Player player = new Player(fixedVolume ? spec.Substring(0, spec.Length - 6) : spec, 11000 + 10 * players.Count, fixedVolume, players);
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + player.Port + "/");
                listener.Start();
                players.Add(player);
                listeners.Add(listener);
                this.log.WriteLine("{0} listens on 127.0.0.1:{1}", player.Name, player.Port);
                new Thread(() => Serve(listener, player)) { IsBackground = true }.Start();
            }
            lsdp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            lsdp.Client.Bind(new IPEndPoint(IPAddress.Any, Broadcast.Port));
            lsdp.EnableBroadcast = true;
            Announce();
            new Thread(AnswerQueries) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            lsdp.Close();
            foreach (HttpListener listener in listeners)
            {
                listener.Close();
            }
        }

        private void AnswerQueries()
        {
            while (true)
            {
                byte[] packet;
                try
                {
                    IPEndPoint from = null;
                    packet = lsdp.Receive(ref from);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return;
                }
                // A query: the header, then a 'Q' message whose class ids hold 0x0001 (players) or 0xFFFF (all).
                if (packet.Length > 8 && packet.Take(6).SequenceEqual(Header) && packet[7] == 'Q')
                {
                    for (int at = 9; at + 1 < packet.Length && at + 1 < 6 + packet[6]; at += 2)
                    {
                        int classId = packet[at] << 8 | packet[at + 1];
                        if (classId == 1 || classId == 0xFFFF)
                        {
                            Announce();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Broadcasts one LSDP announce for each player: its node id, address, and a player record with its name,
        /// port and model.
        /// </summary>
        private void Announce()
        {
            for (int n = 0; n < players.Count; n++)
            {
                List<byte> message = new List<byte> { 0, (byte)'A', 6, 2, 0, 0, 0, 0, (byte)n, 4, 127, 0, 0, 1, 1, 0, 1, 3 };
                foreach (string[] text in new[] { new[] { "name", players[n].Name }, new[] { "port", players[n].Port.ToString() }, new[] { "model", "Stand-in" } })
                {
                    foreach (string part in text)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(part);
                        message.Add((byte)bytes.Length);
                        message.AddRange(bytes);
                    }
                }
                message[0] = (byte)message.Count;
                byte[] packet = Header.Concat(message).ToArray();
                try
                {
                    lsdp.Send(packet, packet.Length, Broadcast);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
            }
        }

        private void Serve(HttpListener listener, Player player)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                XElement reply;
                lock (players)
                {
                    reply = player.Handle(path, context.Request.QueryString);
                }
                if (path != "/Status" && path != "/SyncStatus")
                {
                    log.WriteLine("{0}: {1}", player.Name, context.Request.Url.PathAndQuery);
                }
                byte[] body = Encoding.UTF8.GetBytes(reply == null ? "<error>unknown request</error>" : reply.ToString());
                context.Response.StatusCode = reply == null ? 404 : 200;
                context.Response.ContentType = "text/xml";
                try
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
                {
                }
            }
        }
    }
}
