using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Example;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class CrpcTests : StandIn
    {
        /// <summary>
        /// Null until Initialise runs, so every test calls Initialise before touching it.
        /// </summary>
        private Processor player;

        private void Initialise(string crpcPort = "0")
        {
            // Tests that open a socket pass their own port: 50011, 50012 or 50013.
            player = Start("player", "NAMEORIP=127.0.0.1", "ZONE=0", "CRPCPORT=" + crpcPort, "ADAPTER=0", "LANGUAGE=en");
            player.Set("INITIALISE", "1");
            WaitFor(player, "IS_OFFLINE_FB", (ushort)0);
        }

        private static string Request(int id, string method, string parameters = "{}")
        {
            // The params text is inserted as it stands, so it must already be a JSON object. For
            // example, Request(1, "Crpc.Register") gives
            // {"jsonrpc":"2.0","id":1,"method":"Crpc.Register","params":{}}.
            return "{\"jsonrpc\":\"2.0\",\"id\":" + id + ",\"method\":\"" + method + "\",\"params\":" + parameters + "}";
        }

        /// <summary>
        /// The pieces sent on CRPC_FROM_DEVICE$ so far, each at most 255 characters, joined and read as JSON messages.
        /// </summary>
        private List<JObject> Messages()
        {
            List<string> pieces;
            // The matching entries are copied while the lock is held, so the parse below works on
            // a snapshot.
            lock (Outputs)
            {
                // Substring(20) strips the prefix "CRPC_FROM_DEVICE$ = ", which is 17 characters
                // of name plus 3 of " = ".
                pieces = Outputs.Where(o => o.StartsWith("CRPC_FROM_DEVICE$ = ")).Select(o => o.Substring(20)).ToList();
            }
            Assert.All(pieces, piece => Assert.True(piece.Length <= 255));
            // A piece boundary can fall anywhere inside a message, so the pieces are joined first.
            // SupportMultipleContent then lets the reader take JSON objects that follow one
            // another with no separator.
            JsonTextReader reader = new JsonTextReader(new StringReader(string.Concat(pieces))) { SupportMultipleContent = true };
            List<JObject> messages = new List<JObject>();
            while (reader.Read())
            {
                messages.Add(JObject.Load(reader));
            }
            return messages;
        }

        /// <summary>
        /// The name in the reply to a Crpc.Register request with these params, sent on a new connection to the port.
        /// </summary>
        private static string RegisteredNameOverTcp(int port, string parameters = "{}")
        {
            using (TcpClient connection = new TcpClient("127.0.0.1", port))
            {
                byte[] request = Encoding.UTF8.GetBytes(Request(1, "Crpc.Register", parameters));
                connection.GetStream().Write(request, 0, request.Length);
                // Reads exactly one JSON object from the stream, so the reply is taken without
                // waiting for the connection to close.
                return (string)JObject.Load(new JsonTextReader(new StreamReader(connection.GetStream())))["result"]["name"];
            }
        }

        private JObject Reply(int id)
        {
            JObject reply = null;
            // The lambda re-parses all messages on each poll and keeps the match in reply. Casting
            // to int? turns a message with no id, such as an event, into null instead of throwing.
            WaitFor(() => (reply = Messages().FirstOrDefault(m => (int?)m["id"] == id)) != null, "reply " + id);
            return reply;
        }

        private JObject Event(string property)
        {
            JObject found = null;
            // LastOrDefault takes the newest message that carries the property. The ?. steps skip
            // messages without params or parameters, such as replies.
            WaitFor(() => (found = Messages().LastOrDefault(m => m["params"]?["parameters"]?[property] != null)) != null, "event " + property);
            Assert.Equal("h1.Event", (string)found["method"]);
            Assert.Equal("StateChanged", (string)found["params"]["ev"]);
            return (JObject)found["params"]["parameters"];
        }

        [Fact]
        public void RegisterGetObjectsAndAProperty()
        {
            Initialise();
            player.Set("CRPC_TO_DEVICE$", Request(1, "Crpc.Register"));
            player.Set("CRPC_TO_DEVICE$", Request(2, "Crpc.GetObjects"));
            player.Set("CRPC_TO_DEVICE$", Request(3, "MediaPlayer1.GetProperty", "{\"propName\":\"TextLines\"}"));
            Assert.Equal("Kitchen", (string)Reply(1)["result"]["name"]);
            Assert.Equal("MediaPlayer1", (string)Reply(2)["result"]["objects"]["object"][0]["instancename"]);
            // The three text lines come back in this order: track, artist, album.
            Assert.Equal(new[] { "Track 1", "Kitchen artist", "Kitchen album" }, Reply(3)["result"]["TextLines"].Select(t => (string)t));
        }

        [Fact]
        public void ActionsChangeThePlayer()
        {
            Initialise();
            player.Set("CRPC_TO_DEVICE$", Request(1, "MediaPlayer1.Play"));
            Assert.Equal("success", (string)Reply(1)["result"]);
            WaitFor(player, "IS_PLAYING_FB", (ushort)1);
            player.Set("CRPC_TO_DEVICE$", Request(2, "MediaPlayer1.Repeat"));
            WaitFor(player, "REPEAT_ALL_FB", (ushort)1);
            player.Set("CRPC_TO_DEVICE$", Request(3, "MediaPlayer1.Repeat"));
            WaitFor(player, "REPEAT_TRACK_FB", (ushort)1);
            player.Set("CRPC_TO_DEVICE$", Request(4, "MediaPlayer1.Shuffle"));
            WaitFor(player, "SHUFFLE_ON_FB", (ushort)1);
        }

        [Fact]
        public void LongRepliesGoInPiecesAndSplitRequestsAreHandledOnce()
        {
            Initialise();
            string name = new string('x', 240);
            string request = Request(7, "MediaPlayer1.GetProperty", "{\"propName\":\"" + name + "\"}");
            // Junk text comes before the request, and the request is split at character 150, so
            // the module must drop the junk, join the halves and answer once. The name is 240
            // characters, so the error message "Unknown property " plus the name is 257
            // characters, longer than one 255-character piece.
            player.Set("CRPC_TO_DEVICE$", "not json } " + request.Substring(0, 150));
            player.Set("CRPC_TO_DEVICE$", request.Substring(150));
            Assert.Equal("Unknown property " + name, (string)Reply(7)["error"]["message"]);
            // Exactly one message: the junk drew no reply of its own.
            Assert.Single(Messages());
            Assert.True(Outputs.Count(o => o.StartsWith("CRPC_FROM_DEVICE$")) > 1);
        }

        [Fact]
        public void AnEventFollowsAPlayerChange()
        {
            Initialise();
            player.Set("CRPC_TO_DEVICE$", Request(1, "MediaPlayer1.RegisterEvent", "{\"handle\":\"h1\",\"ev\":\"StateChanged\"}"));
            Assert.Equal("success", (string)Reply(1)["result"]);
            player.Set("PLAY", "1");
            Assert.Equal("playing", (string)Event("PlayerState")["PlayerState"]);
        }

        [Fact]
        public void AnUnknownMethodGetsTheMethodNotFoundError()
        {
            Initialise();
            player.Set("CRPC_TO_DEVICE$", Request(1, "MediaPlayer1.Eject"));
            // -32601 is the JSON-RPC 2.0 code for an unknown method.
            Assert.Equal(-32601, (int)Reply(1)["error"]["code"]);
            // The reply must carry an explicit null result: a missing key would make the indexer
            // give null and .Type would throw.
            Assert.Equal(JTokenType.Null, Reply(1)["result"].Type);
        }

        [Fact]
        public void TheLanguageStartsFromItsParameterAndItsChangeIsAnEvent()
        {
            Initialise();
            // The event is registered on Crpc rather than MediaPlayer1, and it still reports the
            // Language change.
            player.Set("CRPC_TO_DEVICE$", Request(1, "Crpc.RegisterEvent", "{\"handle\":\"h1\",\"ev\":\"StateChanged\"}"));
            player.Set("CRPC_TO_DEVICE$", Request(2, "MediaPlayer1.GetProperty", "{\"propName\":\"Language\"}"));
            Assert.Equal("en", (string)Reply(2)["result"]["Language"]);
            player.Set("LANGUAGE_CODE$", "fr");
            Assert.Equal("fr", (string)Event("Language")["Language"]);
        }

        [Fact]
        public void ARequestOverTheTcpPortIsAnswered()
        {
            Initialise("50011");
            using (TcpClient connection = new TcpClient("127.0.0.1", 50011))
            {
                NetworkStream stream = connection.GetStream();
                // Two requests go in one write with no separator, and the replies are read back in
                // the same order from one reader.
                byte[] request = Encoding.UTF8.GetBytes(Request(1, "Crpc.Register") + Request(2, "MediaPlayer1.Play"));
                stream.Write(request, 0, request.Length);
                JsonTextReader reader = new JsonTextReader(new StreamReader(stream)) { SupportMultipleContent = true };
                reader.Read();
                Assert.Equal("Kitchen", (string)JObject.Load(reader)["result"]["name"]);
                reader.Read();
                Assert.Equal("success", (string)JObject.Load(reader)["result"]);
            }
            WaitFor(player, "IS_PLAYING_FB", (ushort)1);
        }

        [Fact]
        public void ACharacterSplitBetweenTwoFullTcpReadsIsRead()
        {
            Initialise("50012");
            // The 4-byte character starts 3 bytes before the end of the first 4096-byte read, and a full read follows.
            int at = Request(1, "Crpc.Register", "{\"note\":\"").Length - 1;
            string note = new string('x', 4093 - at) + "\U0001F3B5" + new string('y', 4096);
            Assert.Equal("Kitchen", RegisteredNameOverTcp(50012, "{\"note\":\"" + note + "\"}"));
        }

        [Fact]
        public void InitialiseAgainListensOnATcpPortThatWasTakenBefore()
        {
            // A listener holds the port during the first Initialise. After it stops, a release and
            // a new push of INITIALISE must bind the port, which the Register reply proves.
            TcpListener taken = new TcpListener(IPAddress.Loopback, 50013);
            taken.Start();
            Initialise("50013");
            taken.Stop();
            player.Set("INITIALISE", "0");
            player.Set("INITIALISE", "1");
            Assert.Equal("Kitchen", RegisteredNameOverTcp(50013));
        }
    }
}
