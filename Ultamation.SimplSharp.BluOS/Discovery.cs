/*
 * Finds BluOS players with LSDP on UDP port 11430. The first Query binds the shared socket and
 * starts a thread that parses each announcement packet. That thread adds the announced players,
 * keyed by address and port, to one static list kept in name order. Every Query also broadcasts a
 * player query. List hands out copies of the list, and Find waits on the same lock until Add
 * signals or the timeout passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Crestron.SimplSharp;

namespace Ultamation.SimplSharp.BluOS
{
    /// <summary>
    /// A BluOS player heard announcing itself.
    /// </summary>
    internal class DiscoveredPlayer
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public int Port { get; set; }

        public string Model { get; set; }

        /// <summary>
        /// The key that identifies a player across announcements. The grouping code compares it
        /// with the slave id and port from /SyncStatus.
        /// </summary>
        public string Endpoint => Address + ":" + Port;
    }

    /// <summary>
    /// LSDP discovery of BluOS players: one list per program, in name order, shared by every client and group. It
    /// listens on UDP port 11430 and broadcasts player queries to the broadcast address of the adapter asked for.
    /// </summary>
    internal static class Discovery
    {
        private const int LsdpPort = 11430;
        /// <summary>
        /// Every packet that is read must start with these bytes.
        /// </summary>
        private static readonly byte[] Header = { 6, (byte)'L', (byte)'S', (byte)'D', (byte)'P', 1 };
        /// <summary>
        /// Sent unchanged; it begins with Header's bytes.
        /// </summary>
        private static readonly byte[] PlayerQuery = { 6, (byte)'L', (byte)'S', (byte)'D', (byte)'P', 1, 5, (byte)'Q', 1, 0, 1 };
        /// <summary>
        /// Also the lock and monitor that Find waits on and Add pulses.
        /// </summary>
        private static readonly List<DiscoveredPlayer> Players = new List<DiscoveredPlayer>();
        private static UdpClient socket;

        public static List<DiscoveredPlayer> List()
        {
            lock (Players)
            {
                return Players.ToList();
            }
        }

        /// <summary>
        /// Starts listening, once per program, and broadcasts a player query on the adapter.
        /// </summary>
        public static void Query(ushort adapter)
        {
            lock (Players)
            {
                // Checked under the lock so that concurrent Query calls bind only one socket.
                if (socket == null)
                {
                    UdpClient bound = new UdpClient();
                    // ReuseAddress lets the bind share port 11430 with other sockets on the host.
                    bound.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    bound.Client.Bind(new IPEndPoint(IPAddress.Any, LsdpPort));
                    bound.EnableBroadcast = true;
                    socket = bound;
                    // Started only after socket is assigned, because Listen reads the static
                    // field.
                    new Thread(Listen) { IsBackground = true }.Start();
                }
            }
            byte[] address = IPAddress.Parse(Parameter(CrestronEthernetHelper.EthernetParameter.GET_CURRENT_IP_ADDRESS, adapter)).GetAddressBytes();
            byte[] mask = IPAddress.Parse(Parameter(CrestronEthernetHelper.EthernetParameter.GET_CURRENT_IP_MASK, adapter)).GetAddressBytes();
            for (int i = 0; i < address.Length; i++)
            {
                address[i] |= (byte)~mask[i];
            }
            // A failed send is dropped, and players already in the list stay.
            try
            {
                socket.Send(PlayerQuery, PlayerQuery.Length, new IPEndPoint(new IPAddress(address), LsdpPort));
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// The player of that name (case ignored), waiting up to the timeout for it to be announced.
        /// </summary>
        public static DiscoveredPlayer Find(string name, int timeoutMs)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (Players)
            {
                while (true)
                {
                    DiscoveredPlayer player = Players.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                    TimeSpan left = end - DateTime.UtcNow;
                    if (player != null || left <= TimeSpan.Zero)
                    {
                        return player;
                    }
                    // Wait releases the lock until Add pulses or the time left runs out, and then
                    // the search repeats. A timeout of 0 or less returns at once without waiting.
                    Monitor.Wait(Players, left);
                }
            }
        }

        private static string Parameter(CrestronEthernetHelper.EthernetParameter parameter, ushort adapter)
        {
            return CrestronEthernetHelper.GetEthernetParameter(parameter, (short)adapter);
        }

        private static void Listen()
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                try
                {
                    // Receive fills from with the sender, which nothing here uses; an exception
                    // ends only this packet, and the loop keeps listening.
                    Read(socket.Receive(ref from));
                }
                catch (Exception e) when (e is SocketException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    // A packet cut short is dropped.
                }
            }
        }

        /// <summary>
        /// Adds or updates the players that an LSDP packet announces.
        /// </summary>
        private static void Read(byte[] packet)
        {
            if (packet.Length < Header.Length || !packet.Take(Header.Length).SequenceEqual(Header))
            {
                return;
            }
            // Each message starts with its own length byte, and the loop steps by it. A length of
            // 0 ends the loop so it cannot stall, and only messages whose second byte is 'A' are
            // read.
            for (int message = Header.Length; message < packet.Length && packet[message] > 0; message += packet[message])
            {
                if (packet[message + 1] != 'A')
                {
                    continue;
                }
                // The length-prefixed field after the type byte is skipped unread.
                int at = message + 2;
                at += 1 + packet[at];
                int addressLength = packet[at];
                // A 4-byte address gives IPv4 and 16 bytes give IPv6; any other length makes
                // IPAddress throw, and Listen then drops the packet.
                string address = new IPAddress(packet.Skip(at + 1).Take(addressLength).ToArray()).ToString();
                at += 1 + addressLength;
                // A single count byte for the records that follow.
                int records = packet[at++];
                for (int record = 0; record < records; record++)
                {
                    /// <summary>
                    /// The class id is two bytes, high byte first: 0x00 0x01 gives 1, the only
                    /// class added below.
                    /// </summary>
                    int classId = packet[at] << 8 | packet[at + 1];
                    int count = packet[at + 2];
                    at += 3;
                    Dictionary<string, string> texts = new Dictionary<string, string>();
                    for (int i = 0; i < count; i++)
                    {
                        // Key and value are each a length byte followed by that many UTF-8 bytes.
                        string key = Encoding.UTF8.GetString(packet, at + 1, packet[at]);
                        at += 1 + packet[at];
                        texts[key] = Encoding.UTF8.GetString(packet, at + 1, packet[at]);
                        at += 1 + packet[at];
                    }
                    /// <summary>
                    /// Records without a name or a numeric port are ignored.
                    /// </summary>
                    if (classId == 1 && texts.TryGetValue("name", out string name) && int.TryParse(texts.GetValueOrDefault("port"), out int port))
                    {
                        Add(new DiscoveredPlayer { Name = name, Address = address, Port = port, Model = texts.GetValueOrDefault("model", "") });
                    }
                }
            }
        }

        private static void Add(DiscoveredPlayer player)
        {
            lock (Players)
            {
                // A player announced again at the same address and port replaces its entry, so a
                // rename updates it rather than adding a duplicate.
                Players.RemoveAll(p => p.Endpoint == player.Endpoint);
                Players.Add(player);
                // Re-sorting after each add keeps List, and the indexes the grouping code uses, in
                // name order.
                Players.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
                // Wakes every waiting Find, and each one checks again for its name.
                Monitor.PulseAll(Players);
            }
        }
    }
}
