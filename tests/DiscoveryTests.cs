/*
 * Checks how the player module finds players by name among those the StandIn announces. A name
 * lookup goes online and shows the player's name and icon, a DEBUG push prints every discovered
 * player, and a name no one announces stays offline.
 */
using System;
using System.IO;
using System.Threading;
using Example;
using Xunit;

namespace Tests
{
    public class DiscoveryTests : StandIn
    {
        private Processor Player(string name)
        {
            Processor player = Start("player", "NAMEORIP=" + name, "ZONE=0", "CRPCPORT=0", "ADAPTER=0", "LANGUAGE=en");
            player.Set("INITIALISE", "1");
            return player;
        }

        [Fact]
        public void InitialiseByNameReachesTheNamedPlayerAmongSeveral()
        {
            Processor player = Player("study");
            // The module was given "study" in lower case, and PLAYER_NAME$ reads "Study".
            WaitFor(player, "PLAYER_NAME$", "Study");
            Assert.Equal((ushort)0, player.Get("IS_OFFLINE_FB"));
            Assert.Equal("http://127.0.0.1:11020/images/players/Study.png", player.Get("PLAYER_ICON_URL$"));
        }

        [Fact]
        public void TheDebugPushPrintsTheDiscoveredPlayers()
        {
            Processor player = Player("Lounge");
            WaitFor(player, "PLAYER_NAME$", "Lounge");
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            // CrestronConsole.PrintLine writes to Console, so swapping Console.Out captures the
            // DEBUG output; the finally block puts the console back even if a Set throws.
            Console.SetOut(printed);
            try
            {
                player.Set("DEBUG", "1");
                player.Set("DEBUG", "0");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("BluOS player 0: Kitchen at 127.0.0.1:11000, model Stand-in", printed.ToString());
            Assert.Contains("BluOS player 1: Lounge at 127.0.0.1:11010", printed.ToString());
            Assert.Contains("BluOS player 2: Study at 127.0.0.1:11020", printed.ToString());
        }

        [Fact]
        public void ANameNobodyAnnouncesStaysOffline()
        {
            Processor player = Player("Attic");
            // There is no change to wait for here, so the test sleeps 1.5 s and then checks that
            // nothing came online.
            Thread.Sleep(1500);
            Assert.Equal((ushort)1, player.Get("IS_OFFLINE_FB"));
            Assert.Equal("", player.Get("PLAYER_NAME$"));
        }
    }
}
