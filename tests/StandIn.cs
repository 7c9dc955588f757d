using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Xml.Linq;
using BluOSPlayer;
using Example;
using Xunit;

// The stand-in players listen on fixed ports, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test gets fresh stand-in players Kitchen (port 11000), Lounge (11010) and Study (11020), and starts a
    /// module as the example does, recording its output changes.
    /// </summary>
    public abstract class StandIn : IDisposable
    {
        private static readonly HttpClient Http = new HttpClient();

        protected readonly StringWriter PlayerLog = new StringWriter();
        protected readonly PlayerServer Players;
        protected readonly List<string> Outputs = new List<string>();

        protected StandIn(params string[] players)
        {
            Players = new PlayerServer(players.Length > 0 ? players : new[] { "Kitchen", "Lounge", "Study" }, PlayerLog);
        }

        public void Dispose()
        {
            Players.Dispose();
        }

        protected Processor Start(string kind, params string[] parameters)
        {
            Processor module = new Processor(kind, parameters);
            module.OutputChanged += (name, value) =>
            {
                lock (Outputs)
                {
                    Outputs.Add(name + " = " + value);
                }
            };
            module.Start();
            return module;
        }

        protected static void WaitFor(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out waiting for " + what);
        }

        protected static void WaitFor(Processor module, string output, object value)
        {
            WaitFor(() => module.Get(output).Equals(value), output + " = " + value + ", not " + module.Get(output));
        }

        /// <summary>
        /// A stand-in player's own /Status.
        /// </summary>
        protected static XElement PlayerStatus(int port)
        {
            return XElement.Parse(Http.GetStringAsync("http://127.0.0.1:" + port + "/Status").Result);
        }
    }
}
