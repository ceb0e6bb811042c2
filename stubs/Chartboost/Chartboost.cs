// Stand-in for the Chartboost ad SDK (not its code): no ad network here; a cached interstitial
// is "shown" by a log line.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) { cached.Add(location); }
        public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) Debug.Log("Chartboost interstitial shown at " + location);
        }
    }
}
