using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    //===============================================================Singleton
    private AdmobManager() { }
    static AdmobManager instance = null;

    public static AdmobManager Instance { get { return instance; } }
	
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A second copy destroys its own object, so only the first manager survives scene
            // loads.
            Destroy(gameObject);
        }
        // This runs for the duplicate too, but the duplicate is already queued for destruction at
        // the end of the frame.
        DontDestroyOnLoad(gameObject);
    }
    //===============================================================

    // These fields are set from the editor, so do not modify them.
    [SerializeField]
    private string androidAppId;
    [SerializeField]
    private string androidInterstitialId;
    [SerializeField]
    private string iosAppId;
    [SerializeField]
    private string iosInterstitialId;

    // Use this for initialization
    void Start()
    {
        // Initialize must run before the first request, and the first request is made right at
        // startup.
        Initialize();

        // Request an interstitial ad at the start of the app.
        RequestInterstitial();
    }

    private void Initialize()
    {

        string appId = androidAppId;

    }

    private void RequestInterstitial()
    {
        string adUnitId = androidInterstitialId;

        // Clean up interstitial ad before making a new one.
        CleanInterstitial();

        Debug.Log("Inter Request");

    }

    /// <summary>
    /// Shows the interstitial.
    /// </summary>
    public void ShowInterstitial()
    {
            Debug.Log("Inter Show");
            // Each show immediately requests the next ad, so one is always queued for the
            // following call.
            RequestInterstitial();
    }

    /// <summary>
    /// Called before every request so an old interstitial is released before a new one replaces it.
    /// </summary>
    private void CleanInterstitial()
    {

    }
}
