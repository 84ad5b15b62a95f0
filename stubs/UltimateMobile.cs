// Stand-in for the Ultimate Mobile plug-in (SA.Common.Pattern, UM_GameServiceManager,
// UM_ShareUtility, MobileNativeDialog): a game service that connects at once and keeps each
// board's best score, shares that are printed, and a native dialog that prints itself and waits
// for the answer that the example passes on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance
        {
            get { return instance ?? (instance = new T()); }
        }
    }
}

public enum UM_ConnectionState
{
    UNDEFINED,
    CONNECTED
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    Dictionary<string, long> best = new Dictionary<string, long>();

    public UM_ConnectionState ConnectionSate { get; private set; }

    public void Connect()
    {
        ConnectionSate = UM_ConnectionState.CONNECTED;
        Console.WriteLine("Game service connected");
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        if (!best.ContainsKey(leaderboardId) || best[leaderboardId] < score)
        {
            best[leaderboardId] = score;
        }
        Console.WriteLine("Score " + score + " submitted to " + leaderboardId);
    }

    public void ShowLeaderBoardUI(string leaderboardId)
    {
        long score;
        best.TryGetValue(leaderboardId, out score);
        Console.WriteLine("Leaderboard " + leaderboardId + " shown, best " + score);
    }
}

public static class UM_ShareUtility
{
    public static void TwitterShare(string status, Texture2D texture)
    {
        Print("Twitter", status, texture);
    }

    public static void FacebookShare(string message, Texture2D texture)
    {
        Print("Facebook", message, texture);
    }

    public static void ShareMedia(string caption, string message)
    {
        Print(caption, message, null);
    }

    static void Print(string where, string text, Texture2D texture)
    {
        Console.WriteLine("Share to " + where + ": " + text + (texture == null ? "" : " with a " + texture.width + "x" + texture.height + " picture"));
    }
}

public enum MNDialogResult
{
    YES,
    NO
}

public class MobileNativeDialog
{
    static MobileNativeDialog open;
    public event Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message, string yes, string no)
    {
        open = this;
        Console.WriteLine("Dialog: " + title + " " + message + " [" + yes + "/" + no + "]");
    }

    /// <summary>The player's answer to the open dialog; false when none is open.</summary>
    public static bool Answer(MNDialogResult result)
    {
        MobileNativeDialog dialog = open;
        if (dialog == null)
        {
            return false;
        }
        open = null;
        Console.WriteLine("Dialog answered " + result);
        if (dialog.OnComplete != null)
        {
            dialog.OnComplete(result);
        }
        return true;
    }
}
