// Stand-in for the Chartboost SDK's interstitials (ChartboostSDK): no ad is fetched; each
// interstitial asked for is printed with its location.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Pause = new CBLocation("Pause");
        public static readonly CBLocation GameOver = new CBLocation("Game Over");
        public static readonly CBLocation TurnComplete = new CBLocation("Turn Complete");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("Interstitial at " + location);
        }
    }
}
