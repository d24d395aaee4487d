// Stand-in for com.unity3d.player.UnityPlayer, Unity's Android player: the current activity, and UnitySendMessage,
// whose message reaches the game object's method in the next frame (UnityEngine.Host.Frame).
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            UnityEngine.Host.SendMessage(gameObjectName, methodName, message);
        }
    }

    // The phone's activity; its window is a plain object.
    public class Activity
    {
        /// <summary>
        /// Gives a new object on each call, unlike Android, whose activity keeps one Window.
        /// </summary>
        public object getWindow() { return new object(); }
    }
}
