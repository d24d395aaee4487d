// Stand-in for the Android ad SDK class com.sdkUnityAccent.UnityApiNovAccent: shows nothing, prints one line of what
// it would show and keeps it in Shown. A rewarded video plays to its end and answers "1". A video icon given a width
// and height of 0 gets the default size, 100 by 100.
using System;
using System.Collections.Generic;
using com.unity3d.player;

namespace com.sdkUnityAccent
{
    public static class UnityApiNovAccent
    {
        const int DefaultIconSize = 100;

        public static object activity;
        public static string handleName;
        public static readonly List<string> Shown = new List<string>();
        static int[] icon; // x, y, w, h of the shown icon; null while hidden

        public static void init(object activity) { UnityApiNovAccent.activity = activity; }

        public static void setHandleName(object activity, string name)
        {
            UnityApiNovAccent.activity = activity;
            handleName = name;
        }

        public static void showFullAd(object activity, string type) { Show("interstitial " + type); }

        public static void showVideo(object activity, string type)
        {
            Show("video " + type);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void showExitDialog(object activity, string message) { Show("exit dialog: " + message); }

        public static void showAlertDialog(string message) { Show("message: " + message); }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            icon = new[] { x, y, w == 0 ? DefaultIconSize : w, h == 0 ? DefaultIconSize : h };
            Show("video icon " + imgName + " at " + x + "," + y + ", " + icon[2] + "x" + icon[3]);
        }

        public static void hiddenVideoIcon()
        {
            icon = null;
            Show("video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return icon != null && x >= icon[0] && x < icon[0] + icon[2] && y >= icon[1] && y < icon[1] + icon[3];
        }

        static void Show(string what)
        {
            Shown.Add(what);
            Console.WriteLine("[ad SDK] " + what);
        }
    }
}
