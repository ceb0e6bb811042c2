/*
 * Shows adVideo when the first field of SDK rule "56" is "1" or "3", otherwise ad.
 */
using UnityEngine;

public class DoubleCash : MonoBehaviour
{
    public GameObject ad;
    public GameObject adVideo;

    // Use this for initialization
    void Start()
    {
        if (UnityCallSDK.U3dCallSDKReturnString("56", "56").Split(',')[0].Equals("1") || UnityCallSDK.U3dCallSDKReturnString("56", "56").Split(',')[0].Equals("3"))
        {
            adVideo.SetActive(true);
            ad.SetActive(false);
        }
        else
        {
            adVideo.SetActive(false);
            ad.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both handlers only send a code to the SDK and change no cash here.
    /// </summary>
    public void GetDoubleCash()
    {
        UnityCallSDK.U3dCallSDK("6","购买道具");
    }

    public void GetVideoDoubleCash()
    {
         UnityCallSDK.U3dCallSDK("56","购买道具");

    }
}
