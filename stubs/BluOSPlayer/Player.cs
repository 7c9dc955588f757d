// Stand-in for one BluOS player device: keeps its state, which its HTTP commands change and its /Status and
// /SyncStatus replies are made from. A grouped slave plays what its master plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Globalization;
using System.Xml.Linq;

namespace BluOSPlayer
{
    internal class Player
    {
        private string state = "stop";
        private int volume = 20;
        private int mute;
        private int repeat = 2;
        private int shuffle;
        private int track = 1;
        private int preset;
        private double heldSecs;
        private DateTime startedAt;
        private Player master;
        private readonly List<Player> slaves = new List<Player>();
        private readonly IList<Player> all;

        public Player(string name, int port, bool fixedVolume, IList<Player> all)
        {
            this.all = all;
            Name = name;
            Port = port;
            if (fixedVolume)
            {
                volume = -1;
            }
        }

        public string Name { get; }

        public int Port { get; }

        private bool Playing => state == "play" || state == "stream";

        /// <summary>
        /// Track lengths are made up from the track number (track 1 is 195 s, track 2 is 210 s),
        /// whereas a real player reports the length of what it is playing.
        /// </summary>
        private int Length => 180 + 15 * track;

        private double Secs => Playing ? heldSecs + (DateTime.UtcNow - startedAt).TotalSeconds : heldSecs;

        /// <summary>
        /// Carries out one request and gives the reply's XML, or null for a path that the player doesn't know.
        /// </summary>
        public XElement Handle(string path, NameValueCollection query)
        {
            switch (path)
            {
                case "/Status":
                    return Status();
                case "/SyncStatus":
                    return SyncStatus();
                case "/AddSlave":
                case "/RemoveSlave":
                    Player slave = all.FirstOrDefault(p => p.Port.ToString() == query["port"] && query["slave"] == "127.0.0.1");
                    if (slave != null && slave != this)
                    {
                        slave.master?.slaves.Remove(slave);
                        slave.master = path == "/AddSlave" ? this : null;
                        slave.master?.slaves.Add(slave);
                    }
                    return SyncStatus();
                case "/Play":
                    if (!Playing)
                    {
                        startedAt = DateTime.UtcNow;
                        state = preset > 0 ? "stream" : "play";
                    }
                    break;
                case "/Pause":
                    if (Playing)
                    {
                        heldSecs = Secs;
                        state = "pause";
                    }
                    break;
                case "/Skip":
                    StartTrack(track + 1);
                    break;
                case "/Back":
                    StartTrack(Math.Max(1, track - 1));
                    break;
                case "/Volume":
                    SetVolume(query);
                    if (query["tell_slaves"] == "1")
                    {
                        slaves.ForEach(slave => slave.SetVolume(query));
                    }
                    break;
                case "/Repeat":
                    repeat = Number(query["state"], repeat);
                    break;
                case "/Shuffle":
                    shuffle = Number(query["state"], shuffle);
                    break;
                case "/Preset":
                    preset = Number(query["id"], preset);
                    heldSecs = 0;
                    startedAt = DateTime.UtcNow;
                    state = "stream";
                    break;
                default:
                    return null;
            }
            return Status();
        }

        private void StartTrack(int number)
        {
            track = number;
            preset = 0;
            heldSecs = 0;
            startedAt = DateTime.UtcNow;
            if (state == "stream")
            {
                state = "play";
            }
        }

        private void SetVolume(NameValueCollection query)
        {
            mute = Number(query["mute"], mute);
            if (volume >= 0)
            {
                volume = Number(query["level"], volume);
                volume += 2 * Number(query["db"], 0);
                volume = Math.Max(0, Math.Min(100, volume));
            }
        }

        private XElement SyncStatus()
        {
            XElement sync = new XElement("SyncStatus", new XAttribute("name", Name), new XAttribute("model", "Stand-in"),
                new XAttribute("icon", "/images/players/" + Name + ".png"));
            Player leader = master ?? this;
            if (leader.slaves.Count > 0)
            {
                sync.Add(new XAttribute("group", string.Join("+", new[] { leader }.Concat(leader.slaves).Select(p => p.Name))));
            }
            if (master != null)
            {
                sync.Add(new XElement("master", new XAttribute("port", master.Port), "127.0.0.1"));
            }
            sync.Add(slaves.Select(p => new XElement("slave", new XAttribute("id", "127.0.0.1"), new XAttribute("port", p.Port))));
            return sync;
        }

        private XElement Status()
        {
            // A slave's playback is its master's. Half a decibel a volume step, 0 dB at the top.
            Player source = master ?? this;
            return source.Playback(new XElement("status",
                new XElement("volume", volume),
                new XElement("mute", mute),
                volume >= 0 ? new XElement("db", ((volume - 100) / 2.0).ToString(CultureInfo.InvariantCulture)) : null));
        }

        private XElement Playback(XElement status)
        {
            status.Add(
                new XElement("state", state),
                new XElement("repeat", repeat),
                new XElement("shuffle", shuffle),
                new XElement("secs", (int)(preset > 0 ? Secs : Math.Min(Secs, Length))));
            if (preset > 0)
            {
                status.Add(new XElement("title1", "Preset " + preset), new XElement("title2", Name + " radio"),
                    new XElement("title3", "Live"), new XElement("image", "/Artwork?preset=" + preset));
            }
            else
            {
                status.Add(new XElement("totlen", Length), new XElement("title1", "Track " + track),
                    new XElement("title2", Name + " artist"), new XElement("title3", Name + " album"),
                    new XElement("image", "/Artwork?track=" + track));
            }
            return status;
        }

        private static int Number(string text, int otherwise)
        {
            return int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int value) ? value : otherwise;
        }
    }
}
