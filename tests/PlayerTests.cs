using Example;
using Xunit;

namespace Tests
{
    public class PlayerTests : StandIn
    {
        /// <summary>
        /// Study is given the ":fixed" suffix, and the fixed-volume test reaches it as zone 2.
        /// </summary>
        public PlayerTests() : base("Kitchen", "Lounge", "Study:fixed")
        {
        }

        private Processor Player(string nameOrIp, string zone = "0")
        {
            Processor player = Start("player", "NAMEORIP=" + nameOrIp, "ZONE=" + zone, "CRPCPORT=0", "ADAPTER=0", "LANGUAGE=en");
            player.Set("INITIALISE", "1");
            return player;
        }

        [Fact]
        public void InitialiseByIpAndZoneShowsOnlineNameAndIcon()
        {
            // On the shared IP, zone 1 picks Lounge, whose port is 11010 in its icon and artwork
            // links.
            Processor player = Player("127.0.0.1", "1");
            WaitFor(player, "IS_OFFLINE_FB", (ushort)0);
            Assert.Equal("Lounge", player.Get("PLAYER_NAME$"));
            Assert.Equal("http://127.0.0.1:11010/images/players/Lounge.png", player.Get("PLAYER_ICON_URL$"));
            Assert.Equal("http://127.0.0.1:11010/Artwork?track=1", player.Get("NOW_PLAYING_URL$"));
        }

        [Fact]
        public void PlayPauseAndSkipChangeTheStateAndTheLines()
        {
            Processor player = Player("127.0.0.1");
            player.Set("PLAY", "1");
            WaitFor(player, "IS_PLAYING_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("IS_STOPPED_FB"));
            player.Set("SKIP_FWD", "1");
            WaitFor(player, "NOW_PLAYING_LINE1$", "Track 2");
            Assert.Equal("Kitchen artist", player.Get("NOW_PLAYING_LINE2$"));
            Assert.Equal("Kitchen album", player.Get("NOW_PLAYING_LINE3$"));
            player.Set("SKIP_BACK", "1");
            WaitFor(player, "NOW_PLAYING_LINE1$", "Track 1");
            player.Set("PAUSE", "1");
            WaitFor(player, "IS_PAUSED_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("IS_PLAYING_FB"));
        }

        [Fact]
        public void PlayPauseSendsPauseWhilePlayingAndPlayOtherwise()
        {
            Processor player = Player("127.0.0.1");
            player.Set("PLAYPAUSE", "1");
            WaitFor(player, "IS_PLAYING_FB", (ushort)1);
            // PLAYPAUSE is released before the second push; the first push played, so this push
            // must send pause.
            player.Set("PLAYPAUSE", "0");
            player.Set("PLAYPAUSE", "1");
            WaitFor(player, "IS_PAUSED_FB", (ushort)1);
        }

        [Fact]
        public void MuteOnAndOff()
        {
            Processor player = Player("127.0.0.1");
            player.Set("MUTE_ON", "1");
            WaitFor(player, "MUTE_ON_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("MUTE_OFF_FB"));
            player.Set("MUTE_OFF", "1");
            WaitFor(player, "MUTE_OFF_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("MUTE_ON_FB"));
        }

        [Fact]
        public void RepeatAllTrackAndOff()
        {
            Processor player = Player("127.0.0.1");
            WaitFor(player, "REPEAT_OFF_FB", (ushort)1);
            player.Set("REPEAT_ALL", "1");
            WaitFor(player, "REPEAT_ALL_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("REPEAT_OFF_FB"));
            player.Set("REPEAT_TRACK", "1");
            WaitFor(player, "REPEAT_TRACK_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("REPEAT_ALL_FB"));
            player.Set("REPEAT_OFF", "1");
            WaitFor(player, "REPEAT_OFF_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("REPEAT_TRACK_FB"));
        }

        [Fact]
        public void ShuffleOnAndOff()
        {
            Processor player = Player("127.0.0.1");
            player.Set("SHUFFLE_ON", "1");
            WaitFor(player, "SHUFFLE_ON_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("SHUFFLE_OFF_FB"));
            player.Set("SHUFFLE_OFF", "1");
            WaitFor(player, "SHUFFLE_OFF_FB", (ushort)1);
        }

        [Fact]
        public void VolumeShowsItsDecibelsAndALevelAbove100IsSentAs100()
        {
            Processor player = Player("127.0.0.1");
            player.Set("VOLUME#", "40");
            WaitFor(player, "VOLUME_FB#", (ushort)40);
            // Volume 40 reads -30 dB. The output is a ushort, so the negative value is compared
            // through an unchecked cast.
            Assert.Equal(unchecked((ushort)-30), player.Get("VOLUME_DB_FB#"));
            // Level 150 is sent as 100; the feedback then reads 100 and 0 dB, and the player log
            // shows level=100.
            player.Set("VOLUME#", "150");
            WaitFor(player, "VOLUME_FB#", (ushort)100);
            Assert.Equal((ushort)0, player.Get("VOLUME_DB_FB#"));
            Assert.Contains("Kitchen: /Volume?level=100", PlayerLog.ToString());
        }

        [Fact]
        public void AFixedVolumePlayerShowsItsVolumeFixed()
        {
            Processor player = Player("127.0.0.1", "2");
            WaitFor(player, "VOLUME_IS_FIXED_FB", (ushort)1);
            Assert.Equal((ushort)0, player.Get("VOLUME_FB#"));
        }

        [Fact]
        public void APresetPlaysItsStream()
        {
            Processor player = Player("127.0.0.1");
            player.Set("RECALL_PRESET#", "3");
            WaitFor(player, "IS_STREAMING_FB", (ushort)1);
            Assert.Equal("Preset 3", player.Get("NOW_PLAYING_LINE1$"));
            // A preset plays a stream, so TOTAL_SECS_FB# reads 0.
            Assert.Equal((ushort)0, player.Get("TOTAL_SECS_FB#"));
        }

        [Fact]
        public void ThePlayerGoingAwayReadsOfflineAndCommandsThrowNothing()
        {
            Processor player = Player("127.0.0.1");
            WaitFor(player, "IS_OFFLINE_FB", (ushort)0);
            Players.Dispose();
            WaitFor(player, "IS_OFFLINE_FB", (ushort)1);
            player.Set("PLAY", "1");
            // PLAY sent while offline produces no IS_PLAYING_FB output at all, and the last known
            // name stays.
            Assert.DoesNotContain(Outputs, output => output.StartsWith("IS_PLAYING_FB"));
            Assert.Equal("Kitchen", player.Get("PLAYER_NAME$"));
        }
    }
}
