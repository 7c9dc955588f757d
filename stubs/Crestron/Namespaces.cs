// Stand-in for the Crestron namespaces that the modules name only in `using` lines: a namespace with no type in it
// does not exist for another assembly, so each holds one empty placeholder type.
namespace Crestron.SimplSharpPro
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.CrestronThread
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.Diagnostics
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.DeviceSupport
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.GeneralIO
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.Keypads
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.DM
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.DM.Cards
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.DM.Endpoints
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.DM.Streaming
{
    public static class Placeholder
    {
    }
}

namespace Crestron.SimplSharpPro.UI
{
    public static class Placeholder
    {
    }
}

namespace Amib.Threading
{
    public static class Placeholder
    {
    }
}
