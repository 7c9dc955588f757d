// Stand-in for the Crestron processor's S+ function library (Crestron.Logos.SplusLibrary): only the calls the modules make.
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        /// <summary>
        /// The changed input's 1-based place in its array: its number, less the array base, plus one.
        /// </summary>
        public static int GetLastModifiedArrayIndex(SignalEventArgs args)
        {
            return (int)(args.Number - args.ArrayBase + 1);
        }

        public static bool TestForTrue(int value)
        {
            return value != 0;
        }

        public static int BoolToInt(bool value)
        {
            return value ? 1 : 0;
        }
    }
}
