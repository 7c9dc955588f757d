/*
 * Carries JSON-RPC between panels and the player client. Each peer gets a CrpcSession. Text that
 * arrives in any pieces is cut into whole JSON objects by counting braces outside strings, and
 * each object is parsed and answered by Handle. An accepted action reaches BluOSClient only after
 * its reply is sent. The serial session exists from construction, and each TCP connection adds a
 * session for its lifetime. When the client's properties change, PropertiesChanged compares them
 * with the last snapshot and sends the difference as a StateChanged event to every handle each
 * session registered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Crestron.SimplSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ultamation.SimplSharp.BluOS
{
    /// <summary>
    /// One CRPC peer: the module's serial signals or a TCP connection. It gathers incoming text into whole JSON
    /// objects, keeps the event handles that the peer registers, and sends each message whole or in pieces.
    /// </summary>
    internal class CrpcSession
    {
        private readonly StringBuilder buffer = new StringBuilder();
        private readonly Action<string> send;
        private readonly object sending = new object();
        /// <summary>
        /// Brace nesting outside strings; 0 means between objects.
        /// </summary>
        private int depth;
        private bool inString;
        /// <summary>
        /// True right after a backslash inside a string, so the next character cannot end the
        /// string.
        /// </summary>
        private bool escaped;

        public CrpcSession(Action<string> send, int pieceSize)
        {
            this.send = send;
            PieceSize = pieceSize;
        }

        public int PieceSize { get; }

        public List<string> Handles { get; } = new List<string>();

        /// <summary>
        /// Adds text to what came before and gives each JSON object that it completes; text outside an object is
        /// dropped.
        /// </summary>
        public List<string> Gather(string text)
        {
            List<string> objects = new List<string>();
            // Keeps the buffer and parse flags consistent if one session receives text on two
            // threads.
            lock (buffer)
            {
                foreach (char c in text)
                {
                    // Between objects everything up to the next opening brace is skipped, so
                    // "ok{...}" yields only the object.
                    if (depth == 0 && c != '{')
                    {
                        continue;
                    }
                    buffer.Append(c);
                    if (inString)
                    {
                        // In "a\"b" the backslash sets escaped, so the quote after it leaves the
                        // string open and only the last quote closes it. Braces inside strings
                        // never change depth.
                        bool wasEscaped = escaped;
                        escaped = !wasEscaped && c == '\\';
                        inString = wasEscaped || c != '"';
                    }
                    else if (c == '"')
                    {
                        inString = true;
                    }
                    else if (c == '{')
                    {
                        depth++;
                    }
                    else if (c == '}' && --depth == 0)
                    {
                        // A partial object stays in the buffer for the next call, so a message
                        // split across serial pieces is still rebuilt.
                        objects.Add(buffer.ToString());
                        buffer.Clear();
                    }
                }
            }
            return objects;
        }

        public void Send(JObject message)
        {
            // Formatting.None gives one compact line, which keeps the number of pieces down.
            string text = message.ToString(Formatting.None);
            // Stops the pieces of two messages sent from different threads from interleaving.
            lock (sending)
            {
                // Cut by characters: a 600-character message with PieceSize 255 goes out as 255,
                // 255 and 90.
                for (int at = 0; at < text.Length; at += PieceSize)
                {
                    send(text.Substring(at, Math.Min(PieceSize, text.Length - at)));
                }
            }
        }
    }

    /// <summary>
    /// The CRPC (JSON-RPC 2.0) bridge between a touch panel's Media Player object and a BluOSClient, over the
    /// module's serial signals and, where a port is set, over TCP.
    /// </summary>
    internal class CrpcBridge
    {
        /// <summary>
        /// Answered for PropertiesSupported. Every name after the first two is also a key of
        /// CrpcProperties and can be read with GetProperty.
        /// </summary>
        private static readonly string[] Properties = { "PropertiesSupported", "ActionsSupported", "PlayerState", "PlayerName",
            "PlayerIconURL", "TextLines", "AlbumArtUrl", "ElapsedSec", "TrackSec", "ShuffleState", "RepeatState", "Language" };

        /// <summary>
        /// Accepted as MediaPlayer1.&lt;name&gt; and passed unchanged to BluOSClient.CrpcAction.
        /// </summary>
        private static readonly string[] Actions = { "Play", "Pause", "NextTrack", "PreviousTrack", "Shuffle", "Repeat" };

        private readonly BluOSClient client;
        private readonly CrpcSession serial;
        private readonly List<CrpcSession> sessions = new List<CrpcSession>();
        /// <summary>
        /// Made once per bridge and given in both the Register and GetObjects replies.
        /// </summary>
        private readonly string uuid = Guid.NewGuid().ToString();
        /// <summary>
        /// Starts empty, so the first PropertiesChanged reports every property as changed.
        /// </summary>
        private JObject sent = new JObject();
        private TcpListener listener;
        private int listenPort;

        public CrpcBridge(BluOSClient client)
        {
            this.client = client;
            // The serial peer receives pieces of at most 255 characters through CrpcMessageOut.
            // Because it is in sessions, it gets events just like TCP peers.
            serial = new CrpcSession(text => client.CrpcMessageOut?.Invoke(text), 255);
            sessions.Add(serial);
        }

        public void ReceiveSerial(string text)
        {
            Receive(serial, text);
        }

        /// <summary>
        /// Listens for TCP connections on the port at the adapter's address; port 0 listens on none.
        /// </summary>
        public void Listen(ushort port, ushort adapter)
        {
            // This also covers port 0 before any listener exists, which returns at once.
            if (port == listenPort)
            {
                return;
            }
            // Stopping the old listener ends its accept loop through the exception caught in
            // Accept.
            listener?.Stop();
            listener = null;
            listenPort = 0;
            if (port != 0)
            {
                string address = CrestronEthernetHelper.GetEthernetParameter(CrestronEthernetHelper.EthernetParameter.GET_CURRENT_IP_ADDRESS, (short)adapter);
                listener = new TcpListener(IPAddress.Parse(address), port);
                listener.Start();
                listenPort = port;
                // The thread is given this listener rather than the field, which a later Listen
                // may clear or replace.
                TcpListener accepting = listener;
                new Thread(() => Accept(accepting)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Sends each session that registered a handle a StateChanged event with the properties that changed.
        /// </summary>
        public void PropertiesChanged()
        {
            JObject now = client.CrpcProperties();
            // Each property is compared with the value last sent. If ElapsedSec goes from 41 to 42
            // and nothing else differs, changed is {"ElapsedSec":42}.
            JObject changed = new JObject(now.Properties().Where(p => !JToken.DeepEquals(p.Value, sent[p.Name])));
            // The snapshot moves on even when no handles are registered, so later events carry
            // only later changes.
            sent = now;
            if (!changed.HasValues)
            {
                return;
            }
            // A copy is walked so that TCP sessions can join or leave while events are sent.
            foreach (CrpcSession session in Sessions())
            {
                List<string> handles;
                lock (session.Handles)
                {
                    // Copied under the lock because Handle adds handles from the session's
                    // receiving thread.
                    handles = session.Handles.ToList();
                }
                foreach (string handle in handles)
                {
                    // One message goes out per handle, with method "<handle>.Event"; a handle
                    // registered twice gets each event twice.
                    session.Send(new JObject
                    {
                        ["jsonrpc"] = "2.0",
                        ["method"] = handle + ".Event",
                        ["params"] = new JObject { ["ev"] = "StateChanged", ["handle"] = handle, ["parameters"] = changed }
                    });
                }
            }
        }

        private List<CrpcSession> Sessions()
        {
            lock (sessions)
            {
                return sessions.ToList();
            }
        }

        private void Accept(TcpListener accepting)
        {
            while (true)
            {
                TcpClient connection;
                try
                {
                    // Blocks until a connection arrives or the listener is stopped.
                    connection = accepting.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                // Each connection is served on its own thread so that the loop can accept the next
                // one.
                new Thread(() => Serve(connection)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient connection)
        {
            NetworkStream stream = connection.GetStream();
            // TCP peers get messages in pieces of up to 65535 characters, and write failures are
            // swallowed.
            CrpcSession session = new CrpcSession(text =>
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                try
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // The peer is gone: the read below ends the session, and an event sent meanwhile is dropped.
                }
            }, 65535);
            // Added before reading so the peer gets events as soon as it registers a handle.
            lock (sessions)
            {
                sessions.Add(session);
            }
            try
            {
                // The Decoder holds on to a UTF-8 sequence cut by a read boundary and completes it
                // with the next read.
                Decoder decoder = Encoding.UTF8.GetDecoder();
                byte[] bytes = new byte[4096];
                // Sized so that one full read always decodes without overflow.
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount(bytes.Length)];
                int count;
                // Read returns 0 when the peer closes, which ends the loop.
                while ((count = stream.Read(bytes, 0, bytes.Length)) > 0)
                {
                    Receive(session, new string(chars, 0, decoder.GetChars(bytes, 0, count, chars, 0)));
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            // Removed before closing so that no further events are written to this stream.
            lock (sessions)
            {
                sessions.Remove(session);
            }
            connection.Close();
        }

        private void Receive(CrpcSession session, string text)
        {
            foreach (string json in session.Gather(text))
            {
                JObject request;
                try
                {
                    // Invalid JSON is skipped with no reply.
                    request = JObject.Parse(json);
                }
                catch (JsonException)
                {
                    continue;
                }
                Handle(session, request);
            }
        }

        private void Handle(CrpcSession session, JObject request)
        {
            // A missing method becomes "" and falls to the default case as Method not found.
            string method = (string)request["method"] ?? "";
            JObject parameters = request["params"] as JObject ?? new JObject();
            // "MediaPlayer1." has 13 characters, so "MediaPlayer1.Play" leaves "Play"; other
            // methods give null.
            string action = method.StartsWith("MediaPlayer1.") ? method.Substring(13) : null;
            JToken result = null;
            JObject error = null;
            switch (method)
            {
                case "Crpc.Register":
                    // maxPacketSize tells the peer this session's piece size, which is 255 on
                    // serial.
                    result = new JObject
                    {
                        ["ver"] = "1.0",
                        ["name"] = client.SpPlayerName,
                        ["uuid"] = uuid,
                        ["maxPacketSize"] = session.PieceSize,
                        ["encoding"] = "UTF-8",
                        ["format"] = "JSON"
                    };
                    break;
                case "Crpc.GetObjects":
                    JObject mediaPlayer = new JObject
                    {
                        ["name"] = "MediaPlayer",
                        ["instancename"] = "MediaPlayer1",
                        ["interfaces"] = new JArray("IMediaPlayer"),
                        ["uuid"] = uuid
                    };
                    result = new JObject { ["objects"] = new JObject { ["object"] = new JArray(mediaPlayer) } };
                    break;
                case "Crpc.RegisterEvent":
                case "MediaPlayer1.RegisterEvent":
                    lock (session.Handles)
                    {
                        session.Handles.Add((string)parameters["handle"]);
                    }
                    result = "success";
                    break;
                case "MediaPlayer1.GetProperty":
                    string name = (string)parameters["propName"];
                    // A name that neither list nor CrpcProperties knows gives null and the -32602
                    // error. "ElapsedSec" at 42 seconds gives {"ElapsedSec":42}.
                    JToken value = name == "PropertiesSupported" ? new JArray(Properties)
                        : name == "ActionsSupported" ? new JArray(Actions)
                        : name != null ? client.CrpcProperties()[name] : null;
                    if (value == null)
                    {
                        error = new JObject { ["code"] = -32602, ["message"] = "Unknown property " + name };
                    }
                    else
                    {
                        result = new JObject { [name] = value };
                    }
                    break;
                default:
                    // Actions.Contains(null) is false, so methods outside MediaPlayer1, and names
                    // such as "MediaPlayer1.Stop", get -32601.
                    if (!Actions.Contains(action))
                    {
                        error = new JObject { ["code"] = -32601, ["message"] = "Method not found" };
                    }
                    else
                    {
                        result = "success";
                    }
                    break;
            }
            // The reply carries the request's id, which is null when the request had none. It
            // holds both result and error, one of them null.
            session.Send(new JObject { ["jsonrpc"] = "2.0", ["id"] = request["id"], ["result"] = result, ["error"] = error });
            // The action runs after the reply, so any StateChanged events from the refresh it
            // triggers follow the reply on this session.
            if (result != null && Actions.Contains(action))
            {
                client.CrpcAction(action);
            }
        }
    }
}
