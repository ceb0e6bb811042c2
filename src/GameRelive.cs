/*
 * Shows exactly one of four relive offer objects when a status code gives a known value, chosen
 * from UnityCallSDK status codes "51" and "1". GetRelive and GetVideoRelive send the matching
 * request. The same selection runs in Start and OnEnable, so it is redone each time the panel
 * becomes active.
 */
using UnityEngine;

public class GameRelive : MonoBehaviour
{
    public GameObject jifeiBai, ad, jifeiHei, adVideo;
    // Start is called before the first frame update
    void Start()
    {
        //adVideo
        string[] msg1 = UnityCallSDK.U3dCallSDKReturnString("51", "51").Split(',');
        // Code "51" takes priority. "1" or "3" shows only adVideo and skips the code "1" check.
        if (msg1[0] == "1" || msg1[0] == "3")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(false);
            ad.SetActive(false);
            adVideo.SetActive(true);
            return;
        }
        string[] msg = UnityCallSDK.U3dCallSDKReturnString("1", "1").Split(',');

        // For code "1", "2" and "3" share one layout. If no branch matches, all four objects keep
        // their current state.
        if (msg[0] == "2"|| msg[0] == "3")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(true);
            ad.SetActive(false);
            adVideo.SetActive(false);
          
            return;
        }

        if(msg[0] == "1")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(false);
            ad.SetActive(true);
            adVideo.SetActive(false);
        }

        if (msg[0] == "0")
        {
            jifeiBai.SetActive(true);
            jifeiHei.SetActive(false);
            ad.SetActive(false);
            adVideo.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnEnable()
    {
        //adVideo
        string[] msg1 = UnityCallSDK.U3dCallSDKReturnString("51", "51").Split(',');
        // Mirrors Start. On first activation Unity calls OnEnable before Start, so the selection
        // runs twice with the same result. Changes must be made in both methods.
        if (msg1[0] == "1" || msg1[0] == "3")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(false);
            ad.SetActive(false);
            adVideo.SetActive(true);
            return;
        }
        string[] msg = UnityCallSDK.U3dCallSDKReturnString("1", "1").Split(',');

        if (msg[0] == "2" || msg[0] == "3")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(true);
            ad.SetActive(false);
            adVideo.SetActive(false);

            return;
        }

        if (msg[0] == "1")
        {
            jifeiBai.SetActive(false);
            jifeiHei.SetActive(false);
            ad.SetActive(true);
            adVideo.SetActive(false);
        }

        if (msg[0] == "0")
        {
            jifeiBai.SetActive(true);
            jifeiHei.SetActive(false);
            ad.SetActive(false);
            adVideo.SetActive(false);
        }
    }

    /// <summary>
    /// Sends code "1", which matches the jifeiBai, jifeiHei and ad layouts.
    /// </summary>
    public void GetRelive()
    {
        UnityCallSDK.U3dCallSDK("1", "购买道具");
    }
    /// <summary>
    /// Sends code "51", which matches the adVideo layout.
    /// </summary>
    public void GetVideoRelive()
    {
        UnityCallSDK.U3dCallSDK("51", "购买道具");
    }
}
