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
#if UNITY_IOS
        url = iOSAppStoreUrl;
#else
        url = androidAppStoreUrl;
#endif
        Application.OpenURL(url);
    }
}
