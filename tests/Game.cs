using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.sdkUnityAccent;
using pay.unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part in the tests: launches of the game and frames.
static class Game
{
    // A new launch: Adunion4Unity starts again, on a new install unless said otherwise.
    public static Adunion4Unity Launch(bool newInstall = true)
    {
        // Deleting the prefs file resets the launch counters as on a new install.
        if (newInstall)
            File.Delete("PlayerPrefs.txt");
        // Clearing the private singleton makes Instance build a new one; this breaks if the field
        // is renamed.
        typeof(Adunion4Unity).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityApiNovAccent.Shown.Clear();
        UnityPayNovAccent.Charges.Clear();
        UnityPayNovAccent.Paid = false;
        return Adunion4Unity.Instance;
    }

    // Runs a frame of the seconds given; what the ad SDK has shown since the last look.
    public static List<string> ShownAfter(float seconds)
    {
        Host.Frame(seconds);
        // Copied before clearing, so the next call sees only what is shown later.
        List<string> shown = UnityApiNovAccent.Shown.ToList();
        UnityApiNovAccent.Shown.Clear();
        return shown;
    }
}
