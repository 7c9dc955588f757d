using System.Threading;
using Example;
using Xunit;

namespace Tests
{
    public class GroupingTests : StandIn
    {
        private Processor Grouping(string nameOrIp = "Kitchen", string zone = "0")
        {
            return Start("grouping", "NAMEORIP=" + nameOrIp, "ZONE=" + zone);
        }

        /// <summary>
        /// Kitchen's group with all three players selected, Kitchen itself among them.
        /// </summary>
        private Processor Configured()
        {
            Processor grouping = Grouping();
            WaitFor(grouping, "GROUPMASTER$", "Kitchen");
            grouping.Set("PLAYERSELECTED[1]", "1");
            grouping.Set("PLAYERSELECTED[2]", "1");
            grouping.Set("PLAYERSELECTED[3]", "1");
            grouping.Set("CONFIGUREGROUP", "1");
            WaitFor(grouping, "GROUPSIZE#", (ushort)3);
            return grouping;
        }

        [Fact]
        public void TheMasterReadsUnknownUntilTheFirstUpdate()
        {
            Processor nobody = Grouping("127.0.0.1", "5");
            Processor kitchen = Grouping();
            // Outputs[0] is the first output recorded, which the test expects to be GROUPMASTER$
            // reading Unknown.
            Assert.Equal("GROUPMASTER$ = Unknown", Outputs[0]);
            WaitFor(kitchen, "GROUPMASTER$", "Kitchen");
            // Waits 1.2 s after Kitchen's update to show that the other instance still reads
            // Unknown.
            Thread.Sleep(1200);
            Assert.Equal("Unknown", nobody.Get("GROUPMASTER$"));
        }

        [Fact]
        public void SelectingPlayersAndConfiguringFormsTheGroup()
        {
            Processor grouping = Configured();
            WaitFor(grouping, "GROUPACTIVE", (ushort)1);
            Assert.Equal("Kitchen", grouping.Get("GROUPMASTER$"));
            Assert.Equal("Kitchen+Lounge+Study", grouping.Get("GROUPLABEL$"));
            for (int i = 1; i <= 4; i++)
            {
                Assert.Equal((ushort)(i <= 3 ? 1 : 0), grouping.Get("PLAYERINGROUP[" + i + "]"));
            }
            // No player request may carry port=11000, Kitchen's own port, even though Kitchen is
            // among the selected players.
            Assert.DoesNotContain("port=11000", PlayerLog.ToString());
        }

        [Fact]
        public void ReleasingOneAndConfiguringAgainRemovesIt()
        {
            Processor grouping = Configured();
            grouping.Set("PLAYERSELECTED[3]", "0");
            // CONFIGUREGROUP is released and pushed again so that the second configure is a new
            // push.
            grouping.Set("CONFIGUREGROUP", "0");
            grouping.Set("CONFIGUREGROUP", "1");
            WaitFor(grouping, "GROUPSIZE#", (ushort)2);
            Assert.Equal("Kitchen+Lounge", grouping.Get("GROUPLABEL$"));
            Assert.Equal((ushort)1, grouping.Get("PLAYERINGROUP[2]"));
            Assert.Equal((ushort)0, grouping.Get("PLAYERINGROUP[3]"));
        }

        [Fact]
        public void DissolvingEndsTheGroup()
        {
            Processor grouping = Configured();
            grouping.Set("DISSOLVEGROUP", "1");
            WaitFor(grouping, "GROUPACTIVE", (ushort)0);
            Assert.Equal((ushort)0, grouping.Get("GROUPSIZE#"));
            Assert.Equal("", grouping.Get("GROUPLABEL$"));
            Assert.Equal((ushort)0, grouping.Get("PLAYERINGROUP[1]"));
        }

        [Fact]
        public void GroupPlayReachesASlave()
        {
            Processor grouping = Configured();
            grouping.Set("GROUPPLAY", "1");
            // Port 11010 is Lounge, a slave in Kitchen's group; the wait ends once its status
            // reads play.
            WaitFor(() => (string)PlayerStatus(11010).Element("state") == "play", "Lounge playing");
        }

        [Fact]
        public void AVolumeStepAndMuteReachTheSlaves()
        {
            Processor grouping = Configured();
            grouping.Set("GROUPVOLSTEPUP2DB", "1");
            grouping.Set("GROUPMUTEON", "1");
            // Study is checked at port 11020 for volume 24 and mute 1. Then the step down and
            // unmute are checked on Lounge at 11010 for volume 20 and mute 0.
            WaitFor(() => (int)PlayerStatus(11020).Element("volume") == 24 && (int)PlayerStatus(11020).Element("mute") == 1, "Study louder and muted");
            grouping.Set("GROUPVOLSTEPDOWN2DB", "1");
            grouping.Set("GROUPMUTEOFF", "1");
            WaitFor(() => (int)PlayerStatus(11010).Element("volume") == 20 && (int)PlayerStatus(11010).Element("mute") == 0, "Lounge back and unmuted");
        }
    }
}
