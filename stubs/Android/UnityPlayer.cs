// Stand-in for Unity's Java player activity (com.unity3d.player.UnityPlayer), not its code:
// UnitySendMessage is delivered by the engine stand-in on the next frame, and the activity's
// GetInfo answers the "GetInfo" line of the SDK replies file.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly UnityPlayer currentActivity = new UnityPlayer();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Engine.QueueMessage(gameObjectName, methodName, message);
        }

        public string GetInfo() { return com.obritra.sdk.U3dPlugin.U3dCallIOSBackString("GetInfo", "strNull", "strNull"); }
    }
}
