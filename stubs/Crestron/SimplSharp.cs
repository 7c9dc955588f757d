// Stand-in for the Crestron processor's SIMPL# runtime (Crestron.SimplSharp): only the members that the modules and
// the library call, over System.Threading and the console.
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
