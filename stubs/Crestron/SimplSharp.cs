// Stand-in for the Crestron processor's SIMPL# runtime (Crestron.SimplSharp): only the members that the modules and
// the library call, over System.Threading and the console.
using System;
using System.Threading;

namespace Crestron.SimplSharp
{
    public class SimplSharpString
    {
        private readonly string text;

        public SimplSharpString(string text)
        {
            this.text = text ?? "";
        }

        public static implicit operator SimplSharpString(string text)
        {
            return new SimplSharpString(text);
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class CrestronConsole
    {
        /// <summary>
        /// Writes a line to the processor's console, here standard output.
        /// </summary>
        public static void PrintLine(string message, params object[] args)
        {
            Console.WriteLine(args.Length == 0 ? message : string.Format(message, args));
        }
    }

    public static class CrestronEthernetHelper
    {
        public enum EthernetParameter
        {
            GET_CURRENT_IP_ADDRESS,
            GET_CURRENT_IP_MASK
        }

        /// <summary>
        /// The stand-in processor's adapters are all this machine's loopback, 127.0.0.1 with mask 255.0.0.0.
        /// </summary>
        public static string GetEthernetParameter(EthernetParameter parameter, short adapter)
        {
            return parameter == EthernetParameter.GET_CURRENT_IP_ADDRESS ? "127.0.0.1" : "255.0.0.0";
        }
    }

    public class CCriticalSection
    {
    }

    public class CEvent
    {
        private readonly AutoResetEvent handle = new AutoResetEvent(false);

        public void Close()
        {
            handle.Close();
        }

        public bool Reset()
        {
            return handle.Reset();
        }

        public bool Set()
        {
            return handle.Set();
        }

        public bool Wait(int timeOutInMs)
        {
            return handle.WaitOne(timeOutInMs);
        }
    }

    public class CMutex
    {
        private readonly Mutex mutex = new Mutex();

        public void Close()
        {
            mutex.Close();
        }

        public void ReleaseMutex()
        {
            mutex.ReleaseMutex();
        }

        public bool WaitForMutex()
        {
            return mutex.WaitOne();
        }
    }
}
