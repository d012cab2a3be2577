using UnityEngine;

public class RateManager : MonoBehaviour
{
    public static RateManager instance;
    public string androidAppStoreUrl;
    public string iOSAppStoreUrl;

    void Awake()
    {
        instance = this;
    }

    public void rateGame()
    {
        string url = string.Empty;
        // The Android store URL is always used, on every platform.
        url = androidAppStoreUrl;
        Application.OpenURL(url);
    }
}
