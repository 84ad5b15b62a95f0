// Stand-in for the OneSignal push SDK: the log levels and the MiniJSON namespace that
// src/OneSignalPlatform.cs names (an empty internal class makes the namespace known to the
// scripts' build). Nothing calls that interface.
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
