// Stand-in for the Everyplay recording SDK: nothing is recorded; it keeps whether a recording
// runs and prints each call. Recording is available here, so a handler of ReadyForRecording hears
// true as it subscribes.
using System;

public static class Everyplay
{
    public delegate void ReadyForRecordingDelegate(bool enabled);
    static bool recording;

    public static event ReadyForRecordingDelegate ReadyForRecording
    {
        add { value(true); }
        remove { }
    }

    public static void StartRecording()
    {
        recording = true;
        Console.WriteLine("Recording started");
    }

    public static void StopRecording()
    {
        recording = false;
        Console.WriteLine("Recording stopped");
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static void PauseRecording()
    {
        Console.WriteLine("Recording paused");
    }

    public static void ResumeRecording()
    {
        Console.WriteLine("Recording resumed");
    }

    public static void TakeThumbnail()
    {
        Console.WriteLine("Recording thumbnail taken");
    }

    public static void PlayLastRecording()
    {
        Console.WriteLine("Last recording replayed");
    }

    public static void SetMetadata(string key, object value)
    {
        Console.WriteLine("Recording metadata " + key + " = " + value);
    }

    public static void Show()
    {
        Console.WriteLine("Recording viewer shown");
    }
}
