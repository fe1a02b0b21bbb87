// Stand-in for the Vungle ad SDK: only the members that src/ calls. An ad is available once init
// has run; playing one prints that it played.
using System;

public static class Vungle
{
    static bool Ready;
    public static void init(string androidAppId, string iosAppId, string windowsAppId) => Ready = true;
    public static bool isAdvertAvailable() => Ready;
    public static void playAd(bool incentivized, string user, int orientation) => Console.WriteLine("Ad played");
}
