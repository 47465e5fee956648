// A stand-in for the AdMob interstitial service: it shows no ad, only counts the requests.
using UnityEngine;

public class ManagerAds : MonoBehaviour
{
    public static ManagerAds managerAds;
    public int requests { get; private set; }

    private void Awake()
    {
        managerAds = this;
    }

    public void ShowAdmobFull()
    {
        requests++;
    }
}
