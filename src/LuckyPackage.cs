/*
 * Sets up the lucky package panel from UnityCallSDK status codes "54" and "4", and GetPackage
 * sends the matching request. Unlike LoginPackage, it has no once-per-run flag, and OnEnable
 * repeats the selection each time the object becomes active. GameController.LevelComplete checks
 * the same two codes before activating its luckPackage object.
 */
using UnityEngine;

public class LuckyPackage : MonoBehaviour
{
    public GameObject jifei, ad, price, adVideo;
    // Start is called before the first frame update
    void Start()
    {
        //adVideo
        string[] msg1 = UnityCallSDK.U3dCallSDKReturnString("54", "54").Split(',');
        // Code "54" takes priority. "1" or "3" shows ad and adVideo and skips the code "4" check.
        if (msg1[0] == "1" || msg1[0] == "3")
        {
            jifei.SetActive(false);
            ad.SetActive(true);
            price.SetActive(false);
            adVideo.SetActive(true);
            return;
        }

        string[] msg = UnityCallSDK.U3dCallSDKReturnString("4", "4").Split(',');

        // For code "4", "0" and any unknown value deactivate this object itself. "1" shows ad,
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
        }
        else if (msg[0] == "2"||msg[0] == "3")
        {
            jifei.SetActive(true);
            ad.SetActive(false);
            price.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
         
    }

    private void OnEnable()
    {
        //adVideo
        string[] msg1 = UnityCallSDK.U3dCallSDKReturnString("54", "54").Split(',');
        // Mirrors Start, and also sets adVideo off in the code "4" branches. On first activation
        // this runs before Start.
        if (msg1[0] == "1" || msg1[0] == "3")
        {
            jifei.SetActive(false);
            ad.SetActive(true);
            price.SetActive(false);
            adVideo.SetActive(true);
            return;
        }

        string[] msg = UnityCallSDK.U3dCallSDKReturnString("4", "4").Split(',');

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

    // Update is called once per frame
    void Update()
    {
        
    }
    public void GetPackage()
    {
        // Uses the same priority as the selection, so the request sent matches the layout shown.
        if(UnityCallSDK.U3dCallSDKReturnString("54", "54").Split(',')[0] == "1" || UnityCallSDK.U3dCallSDKReturnString("54", "54").Split(',')[0] == "3")
        {
            //adVideo
            UnityCallSDK.U3dCallSDK("54", "购买道具");
        }
        else
        {
            UnityCallSDK.U3dCallSDK("4", "购买道具");
        }
    }
}
