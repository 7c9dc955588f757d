/*
 * Keeps one BluOS player's state in step with the module. Initialise starts a connection and reads
 * it at once, then a background thread reads it every second, and each command sends its request
 * and then reads again. Refresh works under one lock: it fetches the status documents, compares
 * each value with the last one kept in reported, and raises only the feedback delegates whose
 * values changed. It then lets the CRPC bridge send the changed properties to panels. A connection
 * ends when another replaces it: pollers and refreshes that still hold an older PlayerConnection
 * find it is no longer current and stop or return.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml.Linq;
using Crestron.SimplSharp;
using Newtonsoft.Json.Linq;

namespace Ultamation.SimplSharp.BluOS
{
    /// <summary>
    /// Controls one BluOS player for the media player module: sends its commands, reads /SyncStatus on connecting
    /// and /Status every second and after each command, and raises each feedback delegate when its value changes.
    /// </summary>
    public class BluOSClient
    {
        public delegate void SPlusIntegerDelegate(ushort value);

        public delegate void SPlusStringDelegate(SimplSharpString value);

        private readonly object sync = new object();
        /// <summary>
        /// Indexed by the codes StateCode returns, so "pause" becomes 2 and reads "paused" in the
        /// CRPC PlayerState.
        /// </summary>
        private static readonly string[] StateNames = { "unknown", "playing", "paused", "stopped", "streaming", "connecting" };

        /// <summary>
        /// Last value raised for each feedback key: a ushort for numbers, a string for text lines
        /// and the art URL, and a bool under "info". Emptying it makes the next refresh raise every
        /// delegate again.
        /// </summary>
        private readonly Dictionary<string, object> reported = new Dictionary<string, object>();
        private readonly CrpcBridge crpc;
        private string language = "";
        private PlayerConnection player;
        private bool debug;
        /// <summary>
        /// Set by Initialise and by each failed read. While it is set, Refresh also reads
        /// /SyncStatus and, on success, clears reported before reporting.
        /// </summary>
        private bool fresh;

        public BluOSClient()
        {
            crpc = new CrpcBridge(this);
        }

        public SPlusIntegerDelegate UpdateConnectionState { get; set; }

        public SPlusIntegerDelegate UpdateDeviceInfo { get; set; }

        public SPlusIntegerDelegate UpdateDeviceState { get; set; }

        public SPlusIntegerDelegate UpdateDeviceVolume { get; set; }

        public SPlusIntegerDelegate UpdateDeviceVolumeDb { get; set; }

        public SPlusIntegerDelegate UpdateDeviceVolumeFixed { get; set; }

        public SPlusIntegerDelegate UpdateDeviceMute { get; set; }

        public SPlusIntegerDelegate UpdateDeviceRepeat { get; set; }

        public SPlusIntegerDelegate UpdateDeviceShuffle { get; set; }

        public SPlusIntegerDelegate UpdateDevicePosition { get; set; }

        public SPlusIntegerDelegate UpdateDeviceLength { get; set; }

        public SPlusStringDelegate UpdateDeviceLine1 { get; set; }

        public SPlusStringDelegate UpdateDeviceLine2 { get; set; }

        public SPlusStringDelegate UpdateDeviceLine3 { get; set; }

        public SPlusStringDelegate UpdateDeviceUrl { get; set; }

        public SPlusStringDelegate CrpcMessageOut { get; set; }

        public string SpPlayerName { get; private set; } = "";

        public string SpPlayerIconUrl { get; private set; } = "";

        /// <summary>
        /// Connects to the player named by nameOrIp, replacing any earlier connection, and serves CRPC on the TCP
        /// port, when it is not 0, at the adapter's address.
        /// </summary>
        public void Initialise(ushort port, ushort adapter, SimplSharpString nameOrIp, ushort zone, SimplSharpString lang)
        {
            // The current debug setting is copied so that a replacement connection keeps console
            // tracing as it was.
            PlayerConnection target = new PlayerConnection(nameOrIp.ToString(), zone, adapter) { Debug = debug };
            lock (sync)
            {
                player = target;
                fresh = true;
                language = lang.ToString();
            }
            // This first read runs on the caller's thread, so the feedback, or connected 0, is
            // raised before Initialise returns.
            Refresh(target, true);
            // The poller captures this connection and stops by itself once a later Initialise
            // assigns another one.
            new Thread(() => Poll(target)) { IsBackground = true }.Start();
            // Listen does nothing when the port is the one already served, so repeating Initialise
            // with the same port keeps the existing listener.
            crpc.Listen(port, adapter);
        }

        public void Debug(ushort state)
        {
            debug = state != 0;
            // Before the first Initialise there is no connection; the setting is then applied when
            // one is made.
            if (player != null)
            {
                player.Debug = debug;
            }
        }

        /// <summary>
        /// Prints the players found so far, a line each, with the index that the grouping module uses.
        /// </summary>
        public void ListDiscoveredDevices()
        {
            // A snapshot in case-insensitive name order. A newly announced player can shift the
            // indexes of the players after it.
            List<DiscoveredPlayer> players = Discovery.List();
            if (players.Count == 0)
            {
                CrestronConsole.PrintLine("BluOS: no players found");
            }
            for (int i = 0; i < players.Count; i++)
            {
                CrestronConsole.PrintLine("BluOS player {0}: {1} at {2}:{3}, model {4}", i, players[i].Name, players[i].Address, players[i].Port, players[i].Model);
            }
        }

        /// <summary>
        /// Takes CRPC text from the panel, in pieces of any size.
        /// </summary>
        public void CrpcMessageIn(SimplSharpString text)
        {
            crpc.ReceiveSerial(text.ToString());
        }

        public void SetLanguage(SimplSharpString lang)
        {
            lock (sync)
            {
                language = lang.ToString();
                // Only the properties that differ from the last ones sent go out to panels, here
                // normally just Language.
                crpc.PropertiesChanged();
            }
        }

        public void DirectPlay()
        {
            Command("/Play");
        }

        public void DirectPause()
        {
            Command("/Pause");
        }

        public void DirectSkipBack()
        {
            Command("/Back");
        }

        public void DirectSkipFwd()
        {
            Command("/Skip");
        }

        public void DirectMute(ushort state)
        {
            Command("/Volume?mute=" + state);
        }

        public void DirectVolume(ushort level)
        {
            // Levels above 100 are sent as 100, so 150 gives /Volume?level=100.
            Command("/Volume?level=" + Math.Min(level, (ushort)100));
        }

        public void DirectRepeat(ushort state)
        {
            Command("/Repeat?state=" + state);
        }

        public void DirectShuffle(ushort state)
        {
            Command("/Shuffle?state=" + state);
        }

        public void RecallPreset(ushort preset)
        {
            Command("/Preset?id=" + preset);
        }

        /// <summary>
        /// The Media Player object's properties, as the last status refresh left them.
        /// </summary>
        internal JObject CrpcProperties()
        {
            lock (sync)
            {
                // Monitor locks are re-entrant, so this also works when Refresh, which already
                // holds sync, reaches it through the bridge. Each number comes from reported and
                // is 0 when not yet seen.
                return new JObject
                {
                    ["PlayerState"] = StateNames[ReportedNumber("state")],
                    ["PlayerName"] = SpPlayerName,
                    ["PlayerIconURL"] = SpPlayerIconUrl,
                    ["TextLines"] = new JArray(ReportedText("title1"), ReportedText("title2"), ReportedText("title3")),
                    ["AlbumArtUrl"] = ReportedText("image"),
                    ["ElapsedSec"] = ReportedNumber("secs"),
                    ["TrackSec"] = ReportedNumber("totlen"),
                    ["ShuffleState"] = ReportedNumber("shuffle"),
                    ["RepeatState"] = ReportedNumber("repeat"),
                    ["Language"] = language
                };
            }
        }

        /// <summary>
        /// Carries out a Media Player action with the same player commands as the module's inputs.
        /// </summary>
        internal void CrpcAction(string action)
        {
            switch (action)
            {
                case "Play":
                    DirectPlay();
                    break;
                case "Pause":
                    DirectPause();
                    break;
                case "NextTrack":
                    DirectSkipFwd();
                    break;
                case "PreviousTrack":
                    DirectSkipBack();
                    break;
                case "Shuffle":
                    // Toggles from the last reported value: 0 sends 1 and 1 sends 0.
                    DirectShuffle((ushort)(1 - ReportedNumber("shuffle")));
                    break;
                case "Repeat":
                    // Steps the last reported repeat value through 0, 1, 2 and back to 0.
                    DirectRepeat((ushort)((ReportedNumber("repeat") + 1) % 3));
                    break;
            }
        }

        private ushort ReportedNumber(string key)
        {
            lock (sync)
            {
                // The unbox to ushort holds for keys stored through the ushort Report overload,
                // which are the ones read here.
                return reported.TryGetValue(key, out object value) ? (ushort)value : (ushort)0;
            }
        }

        private string ReportedText(string key)
        {
            lock (sync)
            {
                return reported.TryGetValue(key, out object value) ? (string)value : "";
            }
        }

        private void Command(string pathAndQuery)
        {
            // Read once so that the request and the refresh after it go to the same connection,
            // even if Initialise replaces it meanwhile.
            PlayerConnection target = player;
            if (target != null)
            {
                target.Get(pathAndQuery);
                // Reading /SyncStatus as well means a name or icon change is picked up right after
                // a command.
                Refresh(target, true);
            }
        }

        /// <summary>
        /// Reads the player's status every second until another Initialise replaces it.
        /// </summary>
        private void Poll(PlayerConnection target)
        {
            while (target == player)
            {
                // The wait comes first because Initialise has just read the player.
                Thread.Sleep(1000);
                Refresh(target, false);
            }
        }

        /// <summary>
        /// Reads the player's status, and its SyncStatus when asked or when (re)connecting, and raises the feedback
        /// that changed: all of it once after connecting.
        /// </summary>
        private void Refresh(PlayerConnection target, bool readSyncStatus)
        {
            lock (sync)
            {
                // A poller or command belonging to a replaced connection ends here without
                // touching state.
                if (target != player)
                {
                    return;
                }
                // After a failed read or on a new connection, even a poll reads /SyncStatus so
                // that the name and icon are known again.
                readSyncStatus |= fresh;
                XElement syncStatus = readSyncStatus ? target.Get("/SyncStatus") : null;
                // /Status is read only when /SyncStatus was not wanted or when it arrived. A
                // failed /SyncStatus counts as a lost connection.
                XElement status = syncStatus != null || !readSyncStatus ? target.Get("/Status") : null;
                if (status == null)
                {
                    // Raises connected 0 once, since Report raises only on change, and makes the
                    // next success a full resync.
                    fresh = true;
                    Report("connected", 0, UpdateConnectionState);
                    return;
                }
                if (fresh)
                {
                    // With nothing kept, every Report below finds no last value, so each delegate
                    // is raised after (re)connecting.
                    reported.Clear();
                    fresh = false;
                }
                Report("connected", 1, UpdateConnectionState);
                // When /SyncStatus was not read, or lacks the attribute, the current name stays.
                string name = (string)syncStatus?.Attribute("name") ?? SpPlayerName;
                string icon = syncStatus != null ? target.AbsoluteUrl((string)syncStatus.Attribute("icon")) : SpPlayerIconUrl;
                // The missing "info" key makes UpdateDeviceInfo fire once per resync, even when
                // the name and icon are unchanged.
                if (!reported.ContainsKey("info") || name != SpPlayerName || icon != SpPlayerIconUrl)
                {
                    SpPlayerName = name;
                    SpPlayerIconUrl = icon;
                    reported["info"] = true;
                    UpdateDeviceInfo?.Invoke(1);
                }
                // A volume of -1 is reported as fixed volume 1 and, after clamping, as level 0; 57
                // gives fixed 0 and level 57.
                int volume = (int)Number(status, "volume");
                Report("state", StateCode((string)status.Element("state")), UpdateDeviceState);
                Report("volume", (ushort)Math.Max(0, Math.Min(100, volume)), UpdateDeviceVolume);
                Report("fixed", (ushort)(volume == -1 ? 1 : 0), UpdateDeviceVolumeFixed);
                // Negative dB values travel as two's complement: "-20.5" rounds to -21 and is
                // raised as 65515.
                Report("db", (ushort)(short)Number(status, "db"), UpdateDeviceVolumeDb);
                Report("mute", (ushort)Number(status, "mute"), UpdateDeviceMute);
                Report("repeat", (ushort)Number(status, "repeat"), UpdateDeviceRepeat);
                Report("shuffle", (ushort)Number(status, "shuffle"), UpdateDeviceShuffle);
                Report("secs", (ushort)Number(status, "secs"), UpdateDevicePosition);
                Report("totlen", (ushort)Number(status, "totlen"), UpdateDeviceLength);
                Report("title1", (string)status.Element("title1") ?? "", UpdateDeviceLine1);
                Report("title2", (string)status.Element("title2") ?? "", UpdateDeviceLine2);
                Report("title3", (string)status.Element("title3") ?? "", UpdateDeviceLine3);
                Report("image", target.AbsoluteUrl((string)status.Element("image")), UpdateDeviceUrl);
                // Sends panels only the CRPC properties that differ from the last ones sent.
                crpc.PropertiesChanged();
            }
        }

        private void Report(string key, ushort value, SPlusIntegerDelegate update)
        {
            // Equals on the boxed ushort compares values, so an unchanged number raises nothing.
            if (!reported.TryGetValue(key, out object last) || !last.Equals(value))
            {
                reported[key] = value;
                update?.Invoke(value);
            }
        }

        private void Report(string key, string value, SPlusStringDelegate update)
        {
            if (!reported.TryGetValue(key, out object last) || !last.Equals(value))
            {
                reported[key] = value;
                update?.Invoke(value);
            }
        }

        private static double Number(XElement element, string name)
        {
            // A missing or unparsable element leaves value at 0. Rounding away from zero turns 2.5
            // into 3 and -2.5 into -3.
            double.TryParse((string)element.Element(name), NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
            return Math.Round(value, MidpointRounding.AwayFromZero);
        }

        private static ushort StateCode(string state)
        {
            // Any other state, or a missing one, gives 0, which is shown as "unknown".
            switch (state)
            {
                case "play":
                    return 1;
                case "pause":
                    return 2;
                case "stop":
                    return 3;
                case "stream":
                    return 4;
                case "connecting":
                    return 5;
                default:
                    return 0;
            }
        }
    }
}
