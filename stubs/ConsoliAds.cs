// Stand-in for the ConsoliAds mediation SDK (ConsoliDLL): an interstitial request is printed with its place.
using UnityEngine;

namespace ConsoliDLL { }

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int place) => Engine.Say("ConsoliAds interstitial, place " + place);
}
