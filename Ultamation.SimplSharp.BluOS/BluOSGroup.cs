using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Crestron.SimplSharp;

namespace Ultamation.SimplSharp.BluOS
{
    /// <summary>
    /// Groups BluOS players around a master for the grouping module: keeps a pending selection of discovered
    /// players, makes the master's group match it, sends group commands, and reads the master's /SyncStatus every
    /// second and after each command, calling UpdateGroupInformation when the group changes.
    /// </summary>
    public class BluOSGroup
    {
        public delegate void SPlusDelegate();

        private readonly object sync = new object();
        private readonly bool[] selected = new bool[32];
        private PlayerConnection master;
        private List<string> slaves = new List<string>();
        private string seen;

        public SPlusDelegate UpdateGroupInformation { get; set; }

        public string GroupMaster { get; private set; } = "";

        public string GroupName { get; private set; } = "";

        public ushort GroupIsActive => (ushort)(slaves.Count > 0 ? 1 : 0);

        public ushort GroupSize => (ushort)(slaves.Count > 0 ? slaves.Count + 1 : 0);

        /// <summary>
        /// Finds the master as BluOSClient finds its player, discovering on adapter 0.
        /// </summary>
        public void Initialise(SimplSharpString nameOrIp, ushort zone)
        {
            PlayerConnection target = new PlayerConnection(nameOrIp.ToString(), zone, 0);
            lock (sync)
            {
                master = target;
                seen = null;
            }
            Refresh(target);
            new Thread(() =>
            {
                while (target == master)
                {
                    Thread.Sleep(1000);
                    Refresh(target);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 1 for the discovered player at that index while it is the master or a slave of a group.
        /// </summary>
        public ushort IsPlayerInGroup(ushort index)
        {
            List<DiscoveredPlayer> players = Discovery.List();
            if (index >= players.Count || slaves.Count == 0)
            {
                return 0;
            }
            string player = players[index].Endpoint;
            return (ushort)(player == master.Endpoint || slaves.Contains(player) ? 1 : 0);
        }

        public void AddPlayer(ushort index)
        {
            if (index < selected.Length)
            {
                selected[index] = true;
            }
        }

        public void RemovePlayer(ushort index)
        {
            if (index < selected.Length)
            {
                selected[index] = false;
            }
        }

        /// <summary>
        /// Makes the master's slaves the selected players, the master aside.
        /// </summary>
        public void ConfigureGroup()
        {
            PlayerConnection target = master;
            if (target == null)
            {
                return;
            }
            Refresh(target);
            List<DiscoveredPlayer> players = Discovery.List();
            List<string> wanted = Enumerable.Range(0, players.Count).Where(i => i < selected.Length && selected[i])
                .Select(i => players[i].Endpoint).Where(player => player != target.Endpoint).ToList();
            Command(wanted.Except(slaves).Select(player => "/AddSlave?" + SlaveQuery(player))
                .Concat(slaves.Except(wanted).Select(player => "/RemoveSlave?" + SlaveQuery(player))).ToArray());
        }

        public void DissolveGroup()
        {
            Command(slaves.Select(player => "/RemoveSlave?" + SlaveQuery(player)).ToArray());
        }

        public void Play()
        {
            Command("/Play");
        }

        public void Pause()
        {
            Command("/Pause");
        }

        public void SkipFwd()
        {
            Command("/Skip");
        }

        public void SkipBack()
        {
            Command("/Back");
        }

        public void VolUp()
        {
            Command("/Volume?db=2&tell_slaves=1");
        }

        public void VolDown()
        {
            Command("/Volume?db=-2&tell_slaves=1");
        }

        public void Mute(ushort state)
        {
            Command("/Volume?mute=" + state + "&tell_slaves=1");
        }

        private static string SlaveQuery(string player)
        {
            int colon = player.LastIndexOf(':');
            return "slave=" + player.Substring(0, colon) + "&port=" + player.Substring(colon + 1);
        }

        private void Command(params string[] pathsAndQueries)
        {
            PlayerConnection target = master;
            if (target != null)
            {
                foreach (string pathAndQuery in pathsAndQueries)
                {
                    target.Get(pathAndQuery);
                }
                Refresh(target);
            }
        }

        /// <summary>
        /// Reads the master's SyncStatus and tells the module when the group, or the discovered players that it
        /// is shown against, changed.
        /// </summary>
        private void Refresh(PlayerConnection target)
        {
            lock (sync)
            {
                XElement status = target == master ? target.Get("/SyncStatus") : null;
                if (status == null)
                {
                    return;
                }
                List<string> now = status.Elements("slave").Select(slave => (string)slave.Attribute("id") + ":" + (string)slave.Attribute("port")).ToList();
                string state = status.ToString() + string.Join(",", Discovery.List().Select(p => p.Endpoint));
                if (state == seen)
                {
                    return;
                }
                seen = state;
                slaves = now;
                GroupMaster = (string)status.Attribute("name") ?? "";
                GroupName = (string)status.Attribute("group") ?? "";
                UpdateGroupInformation?.Invoke();
            }
        }
    }
}
