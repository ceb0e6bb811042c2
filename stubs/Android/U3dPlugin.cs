// Stand-in for the Java side of the ad/billing SDK plugin (com.obritra.sdk.U3dPlugin), not its
// code: replies come from a plain settings file, and an ad or screen "shown" answers on the next
// frame, as the device does. Paid items never pay here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace com.obritra.sdk
{
    public static class U3dPlugin
    {
        static readonly string[] paidItems = { "1", "2", "4", "6" };

        /// <summary>
        /// code -> reply, from "code=reply" lines of sdk-replies.txt beside the assembly, or of the
        /// file named by the environment variable SDK_REPLIES. Tests may set replies here.
        /// </summary>
        public static readonly Dictionary<string, string> Replies = Load();

        static Dictionary<string, string> Load()
        {
            string file = Environment.GetEnvironmentVariable("SDK_REPLIES") ?? Path.Combine(AppContext.BaseDirectory, "sdk-replies.txt");
            return File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Contains('=') && !l.StartsWith("#"))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        /// <summary>The reply set for the code; an unlisted code answers "0".</summary>
        public static string U3dCallIOSBackString(string code, string o1, string o2)
        {
            return Replies.TryGetValue(code, out string reply) ? reply : "0";
        }

        /// <summary>
        /// Shows the ad or screen, then on the next frame sends SDKCallU3D(code) to "UnityCallSDK";
        /// a paid item whose reply does not start with "1" stays unpaid and sends nothing.
        /// </summary>
        public static void U3dCallIOS(string code, string o1, string o2)
        {
            if (paidItems.Contains(code) && U3dCallIOSBackString(code, o1, o2).Split(',')[0] != "1")
            {
                Debug.Log("SDK: item " + code + " not paid");
                return;
            }
            Debug.Log("SDK: shows " + code + " (" + o1 + ", " + o2 + ")");
            com.unity3d.player.UnityPlayer.UnitySendMessage("UnityCallSDK", "SDKCallU3D", code);
        }
    }
}
