// Stand-in for the OneSignal push SDK: the log levels and the MiniJSON namespace that
// src/OneSignalPlatform.cs names. Nothing calls that interface.
public class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE,
        WARN,
        INFO,
        DEBUG
    }
}

namespace OneSignalPush.MiniJSON
{
    static class Namespace
    {
    }
}
