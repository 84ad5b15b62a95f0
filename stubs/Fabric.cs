// Stand-in for the Fabric Answers analytics SDK (Fabric.Answers): nothing is sent; each event is
// printed with its values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            Print("Custom", eventName);
        }

        public static void LogContentView(string contentName, string contentType = null, string contentId = null, Dictionary<string, object> customAttributes = null)
        {
            Print("ContentView", contentName, contentType, contentId);
        }

        public static void LogLevelStart(string level = null, Dictionary<string, object> customAttributes = null)
        {
            Print("LevelStart", level);
        }

        public static void LogLevelEnd(string level = null, double? score = null, bool? success = null, Dictionary<string, object> customAttributes = null)
        {
            Print("LevelEnd", level, score, success);
        }

        public static void LogShare(string method = null, string contentName = null, string contentType = null, string contentId = null, Dictionary<string, object> customAttributes = null)
        {
            Print("Share", method, contentName, contentType, contentId);
        }

        public static void LogInvite(string method = null, Dictionary<string, object> customAttributes = null)
        {
            Print("Invite", method);
        }

        /// <summary>
        /// Each method drops its customAttributes before calling this, so they are never printed;
        /// the real Answers sends them with the event.
        /// </summary>
        static void Print(string kind, params object[] values)
        {
            Console.WriteLine("Answers " + kind + ": " + string.Join(", ", values.Where(v => v != null)));
        }
    }
}
