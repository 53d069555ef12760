using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scenes share static state: PlayerPrefs, static events and instances.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example on a fresh install and runs typed commands through it, as a
/// player at the example's prompt would.
/// </summary>
internal static class Play
{
    /// <summary>
    /// The settings are what the Android side answers: UI type, comment and video (1 when null).
    /// </summary>
    public static void Start(string sceneName, string uiType = null, string commentAppear = null, string videoAppear = null)
    {
        Environment.SetEnvironmentVariable("HOPIN_UI_TYPE", uiType);
        Environment.SetEnvironmentVariable("HOPIN_COMMENT", commentAppear);
        Environment.SetEnvironmentVariable("HOPIN_VIDEO", videoAppear);
        GlobalValue.UITypeAppear = GlobalValue.CommentAppear = GlobalValue.VideoAppear = 0;
        PlayerPrefs.DeleteAll();
        Program.Start(sceneName);
    }

    /// <summary>
    /// All that the commands printed, their screens included.
    /// </summary>
    public static string Do(params string[] commands)
    {
        return Printed(() => Array.ForEach(commands, command => Console.WriteLine(Program.Execute(command))));
    }

    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
