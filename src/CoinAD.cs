/*
 * Shows a countdown taken from UnityCallSDK.timer, enables the Getcoin button only while
 * UnityCallSDK.starttimer is true, and opens a coin panel showing either a video or a plain ad
 * child. Start reads SDK rule strings and compares their first comma-separated field to hide or
 * show parts of the UI. GetCoin adds 50 cash, closes the panel and clears starttimer.
 */
using UnityEngine;
using UnityEngine.UI;



public class CoinAD : MonoBehaviour
{
    public GameObject CoinUI;

    public Text time;
    public Button Getcoin;
    public GameObject tel;

    public GameObject AD;
    public GameObject VideoAD;

    // Use this for initialization
    void Start()
    {
        tel.gameObject.SetActive(false);
        // tel stays hidden unless the first field of rule "100" is "2" or "3".
        string[] adDirectCounponRule = UnityCallSDK.U3dCallSDKReturnString("100", "100").Split(',');
        if (adDirectCounponRule[0].Equals("2") || adDirectCounponRule[0].Equals("3"))
        {   
            tel.gameObject.SetActive(true);
        }

        CoinUI.SetActive(false);


        string[] adInterstitialRule = UnityCallSDK.U3dCallSDKReturnString("57", "57").Split(',');
        if (adInterstitialRule[0].Equals("0") || adInterstitialRule[0].Equals("2") )
        {
              // The whole object deactivates itself only when the first fields of rules "57" and
              // "7" are both "0" or "2"; Update then stops running.
              if(UnityCallSDK.U3dCallSDKReturnString("7", "7").Split(',')[0].Equals("0") || UnityCallSDK.U3dCallSDKReturnString("7", "7").Split(',')[0].Equals("2"))
              {
                  this.gameObject.SetActive(false);
              }

        }


    }

    // Update is called once per frame
    void Update()
    {
        // The timer is cast to int before dividing, so 125.7 gives 125, shown as "02:05".
        time.text = string.Format("{0:d2}:{1:d2}", (int)UnityCallSDK.timer / 60, (int)UnityCallSDK.timer % 60);

        if (UnityCallSDK.starttimer == true)
        {
            Getcoin.interactable = true;
        }
        else
        {
            Getcoin.interactable = false;
        }
    }

    public void ClickCoin()
    {
        Debug.Log("ktr---------ClickCoin");
        CoinUI.SetActive(true);


        if (UnityCallSDK.U3dCallSDKReturnString("57", "57").Split(',')[0].Equals("1") || UnityCallSDK.U3dCallSDKReturnString("57", "57").Split(',')[0].Equals("3"))
        {
            VideoAD.SetActive(true);
            AD.SetActive(false);
        }
        else
        {
            VideoAD.SetActive(false);
            AD.SetActive(true);
        }

    }


    public void GetCoin()
    {
         Debug.Log("ktr----------GetCoin");
        Prefs.Instance.CurrentCash += 50;
        // This closes the panel owned by the CoinAD on that scene path, which need not be this
        // instance.
        UnityEngine.GameObject.Find("SettingsCanvas").transform.Find("bg").transform.Find("upperStrip").transform.Find("Button").GetComponent<CoinAD>().CoinUI.SetActive(false);
        // Clearing this disables Getcoin on the next Update.
        UnityCallSDK.starttimer = false;
    }


    public void GetVideoCoin()
    {
        Debug.Log("ktr----------GetVideoCoin");
        UnityCallSDK.U3dCallSDK("57", "购买道具");


    }
}
