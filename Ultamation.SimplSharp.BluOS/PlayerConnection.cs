using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using Crestron.SimplSharp;

namespace Ultamation.SimplSharp.BluOS
{
    /// <summary>
    /// One BluOS player's HTTP API: where the player is, found from an IP address and zone or by name, and its
    /// requests, each answered with the reply's XML root or null when the player can't be reached.
    /// </summary>
    internal class PlayerConnection
    {
        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };

        private readonly string nameOrIp;
        private readonly ushort zone;
        private readonly ushort adapter;

        public PlayerConnection(string nameOrIp, ushort zone, ushort adapter)
        {
            this.nameOrIp = nameOrIp.Trim();
            this.zone = zone;
            this.adapter = adapter;
            Discovery.Query(adapter);
        }

        public bool Debug { get; set; }

        public string Address { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// The player's address and port, as address:port.
        /// </summary>
        public string Endpoint => Address + ":" + Port;

        /// <summary>
        /// Finds the player: an IP address is the player at that address on its zone's port; a name is looked up in
        /// the discovered players, querying again while it is not found.
        /// </summary>
        public bool Locate()
        {
            if (Address != null)
            {
                return true;
            }
            if (IPAddress.TryParse(nameOrIp, out IPAddress address))
            {
                Address = address.ToString();
                Port = 11000 + 10 * zone;
                return true;
            }
            DiscoveredPlayer player = Discovery.Find(nameOrIp, 0);
            if (player == null)
            {
                Discovery.Query(adapter);
                player = Discovery.Find(nameOrIp, 500);
            }
            if (player != null)
            {
                Address = player.Address;
                Port = player.Port;
            }
            return player != null;
        }

        public XElement Get(string pathAndQuery)
        {
            if (!Locate())
            {
                return null;
            }
            string url = "http://" + Endpoint + pathAndQuery;
            try
            {
                if (Debug)
                {
                    CrestronConsole.PrintLine("BluOS request: " + url);
                }
                using (HttpResponseMessage response = Http.Send(new HttpRequestMessage(HttpMethod.Get, url)))
                {
                    response.EnsureSuccessStatusCode();
                    string reply = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                    if (Debug)
                    {
                        CrestronConsole.PrintLine("BluOS reply: " + (reply.Length > 120 ? reply.Substring(0, 120) + "..." : reply));
                    }
                    return XDocument.Parse(reply).Root;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is IOException || e is System.Xml.XmlException)
            {
                if (Debug)
                {
                    CrestronConsole.PrintLine("BluOS request failed: " + url + ": " + e.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// A URL that the player gives relative to itself, made absolute.
        /// </summary>
        public string AbsoluteUrl(string url)
        {
            return url != null && url.StartsWith("/") ? "http://" + Endpoint + url : url ?? "";
        }
    }
}
