// Stand-in for the Chartboost ad plug-in (ChartboostSDK): no ad service is reached; it keeps
// which locations have an interstitial cached and prints what would be shown.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        readonly string name;

        CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) { cached.Add(location); }

        public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("interstitial shown at " + location);
            cached.Remove(location);
        }
    }
}
