// Stand-in for the Android app around the game (its store, ad and settings services), which these
// machines lack. The settings it answers are 1 unless the environment variables HOPIN_UI_TYPE,
// HOPIN_COMMENT and HOPIN_VIDEO say otherwise; the rest prints what it was asked for.
using System;
using UnityEngine;

namespace com.unity3d.player
{
    /// <summary>
    /// The Java class through which the game reaches the app's activity and the app answers the game.
    /// </summary>
    public static class UnityPlayer
    {
        public static AppActivity currentActivity = new AppActivity();

        /// <summary>
        /// Calls the method on the named object of the running scene with one string.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }

    /// <summary>
    /// The app's activity: answers the game's calls on "Main Camera".
    /// </summary>
    public class AppActivity
    {
        public void CallUIType()
        {
            string settings = Setting("HOPIN_UI_TYPE") + "," + Setting("HOPIN_COMMENT") + "," + Setting("HOPIN_VIDEO");
            UnityPlayer.UnitySendMessage("Main Camera", "CallBackUIType", settings);
        }

        public void CallComment(int code)
        {
            Console.WriteLine("Android: the store's rating page (comment " + code + ")");
        }

        public void CallVideo(int code)
        {
            Console.WriteLine("Android: video " + code + " played");
            UnityPlayer.UnitySendMessage("Main Camera", "CallBackVideo", code.ToString());
        }

        public void CallShowAds()
        {
            Console.WriteLine("Android: interstitial ad shown");
        }

        private static string Setting(string name)
        {
            return Environment.GetEnvironmentVariable(name) ?? "1";
        }
    }
}
