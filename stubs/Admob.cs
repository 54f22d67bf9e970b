// Stand-in for the ad plugin: shows no ad and needs no network, it only says one would show.
public class Admob
{
    public static readonly Admob admob = new Admob();

    public void ShowInterstitialAd()
    {
        System.Console.WriteLine("[ad] an interstitial ad would show here");
    }
}
