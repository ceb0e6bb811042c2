/*
 * Shows the login package panel at most once per app run, choosing its buttons from UnityCallSDK
 * status codes "52" and "2". GetPackage then sends the request that matches the layout shown.
 */
using UnityEngine;

public class LoginPackage : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads but not an app restart. Only the first Start in a run
    /// shows the panel, and every later Start hides it.
    /// </summary>
    public static bool setactive = true;

    public GameObject jifei, ad, price, adVideo;
    // Start is called before the first frame update
    void Start()
    {
        if (setactive)
        {
            //adVideo
            string[] msg1 = UnityCallSDK.U3dCallSDKReturnString("52", "52").Split(',');
            // Code "52" takes priority. "1" or "3" shows ad and adVideo, and code "2" is not
            // checked.
            if (msg1[0] == "1" || msg1[0] == "3")
            {
                jifei.SetActive(false);
                ad.SetActive(true);
                price.SetActive(false);
                adVideo.SetActive(true);
            }
            else
            {
                string[] msg = UnityCallSDK.U3dCallSDKReturnString("2", "2").Split(',');

                // For code "2", "0" and any unknown value hide the whole panel. "1" shows ad,
                // while "2" and "3" show jifei with price.
                if (msg[0] == "0")
                {
                    gameObject.SetActive(false);
                }
                else
                if (msg[0] == "1")
                {
                    jifei.SetActive(false);
                    ad.SetActive(true);
                    price.SetActive(false);
                    adVideo.SetActive(false);
                }
                else if (msg[0] == "2" || msg[0] == "3")
                {
                    jifei.SetActive(true);
                    ad.SetActive(false);
                    price.SetActive(true);
                    adVideo.SetActive(false);
                }
                else 
                {
                    gameObject.SetActive(false);
                }
            }
            setactive = false;
        }
        else
        {
            gameObject.SetActive(false);
            setactive = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GetPackage() {

        // Uses the same priority as Start, so the request matches the buttons on screen.
        if (UnityCallSDK.U3dCallSDKReturnString("52", "52").Split(',')[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("52", "52").Split(',')[0] == "3")
        {
            //adVideo
            UnityCallSDK.U3dCallSDK("52", "购买道具");
        }
        else
        {
            UnityCallSDK.U3dCallSDK("2", "购买道具");
        }
    }
}
