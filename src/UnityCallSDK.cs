/*
 * Bridges the game to an Android Java plugin. Static helpers pass a function name and up to two
 * string arguments to it. SDKCallU3D handles string reply codes that grant cash, hide panels,
 * revive or resume time. Start reads comma-separated config strings to set a countdown length and
 * an interval that Update uses to pause the game and send key "106". The static timer and
 * starttimer are shared with other scripts. ReceiveMsg fills the TextureInfo dictionary from a
 * delimited string.
 */
using UnityEngine;  
using System;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Holds one entry parsed from strings: position, text, text size and colour. float.Parse follows
/// the current culture and throws on malformed text.
/// </summary>
public class TextureInfo{
	public string Id;
	public Vector2 Pos;
	public string Text;
	public float Textsize;
	public Color Color;
	public TextureInfo(string id,string x,string y,string text,string textsize,string touming,string r,string g,string b){
		Id = id;
		Pos = new Vector2 (float.Parse(x), float.Parse(y));
		Text = text;
		Textsize = float.Parse (textsize);
		// Channels come in as 0–255 and are scaled to 0–1, with touming as alpha; e.g. 255,128,0
		// and touming 255 give (1, 0.502, 0, 1).
		Color = new Color (float.Parse (r) / 255,float.Parse(g)/255,float.Parse(b)/255,float.Parse(touming)/255);
	}
}

public class UnityCallSDK: MonoBehaviour {  
	/// <summary>
	/// Shared countdown in seconds. Update lowers it only while starttimer is false and sets
	/// starttimer back to true once it reaches zero.
	/// </summary>
	public static float timer;
	public float time;
	public static bool starttimer = true;
	public static UnityCallSDK Instance;//单例
	public bool getTime;
	public static int enemiesnum = 0;
	/// <summary>
	/// Seconds of unpaused play counted toward ad50timer, reset each time it triggers.
	/// </summary>
	public float ad50time;
	public bool ad50bool;
	public  int ad50timer;
	public int loadingindex;
	private static AndroidJavaClass U3dPlugin;  
	//连接的SDK类（就是连接安卓端，获取安卓端的控制权）
	private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin";
	public Dictionary<string,TextureInfo> TextureInfo = new Dictionary<string, TextureInfo>();

	//回调方法
	private Action _closeUI;

	#region Unity Actions
	private UnityEngine.Events.UnityAction _successfulCallback;
	private UnityEngine.Events.UnityAction _cancelfulCallback;
	#endregion
	/// <summary>
	/// A later instance destroys only this component, not its GameObject, so the first one keeps
	/// Instance. The fixed object name is what messages sent by object name need.
	/// </summary>
	void Awake()
	{
		if (Instance != null)
		{
			Destroy(this);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		gameObject.name = "UnityCallSDK";
		Input.multiTouchEnabled = true;
	}
	void Start(){
		if(!getTime){
			// The reply is split on commas. A first field of "1" or "3" accepts it, and the second
			// field gives seconds, with "0" meaning 120. Any other first field falls back to key
			// "7" under the same rules. An empty reply splits to one empty field, so [1] is never
			// read. If both keys fail, getTime stays false and time keeps its inspector value.
			string[] timeConfig = UnityCallSDK.U3dCallSDKReturnString ("57", "57").Split(',');
			if (timeConfig[0] == "1" 
				|| timeConfig[0] == "3") {
				if(timeConfig[1] != "0"){
					time = float.Parse (timeConfig[1]);
					Debug.Log (timer);
					getTime = true;
				}else{
					time = 120;
					getTime = true;
				}
			} else {
				string[] fallbackConfig = UnityCallSDK.U3dCallSDKReturnString ("7", "7").Split(',');
				if (fallbackConfig[0] == "1"
					|| fallbackConfig[0] == "3") {
					if(fallbackConfig[1] != "0"){
						time = float.Parse (fallbackConfig[1]);
						Debug.Log (timer);
						getTime = true;
					}else{
						time = 120;
						getTime = true;
					}
				}
			}
		}

		// Key "106" uses the same format: "1" or "3" turns on the periodic pause, with the
		// interval from the second field and "0" meaning 50 seconds, e.g. "3,90" gives 90.
		string[] adConfig = UnityCallSDK.U3dCallSDKReturnString ("106", "106").Split(',');
		if(adConfig[0] == "1"
			|| adConfig[0] == "3"){
			ad50bool = true;
			if(adConfig[1] == "0"){
				ad50timer = 50;
			}else{
				ad50timer = int.Parse(adConfig[1]);
			}
		}else{
			ad50bool = false;
		}
	}
	/// <summary>
	/// After SDKCallU3D sets timer to 120, about 120 seconds of frames later starttimer is true
	/// again and the countdown stops.
	/// </summary>
	void Update(){
		if(!starttimer && timer > 0)
			timer -= Time.deltaTime;
		if(timer <= 0)
			starttimer = true;
		// Counting skips frames where timeScale is 0, so the pause it triggers also halts
		// counting. Codes "106", "15" and "115" in SDKCallU3D set timeScale back to 1.
		if(ad50bool && Time.timeScale != 0){
			ad50time += Time.deltaTime;
			if(ad50time >= ad50timer){
				Time.timeScale = 0;
				U3dCallSDK ("106", "106");
				ad50time = 0;
			}
		}
	}

	/**
	 * * Unity调用Java的方法
	 **/  
	//传参数调用
	public static void U3dCallSDK(string funcName, params object[] obj)  
	{  
		// Logs every argument comma-joined, then calls the static Java method U3dCallIOS with the
		// name and two strings. Only exactly one or two arguments are forwarded; with none, or
		// three or more, both strings stay "strNull". Any exception inside is caught and logged.
		try  
		{  
			string o = string.Empty;  
			if (obj != null && obj.Length > 0)  
			{  
				for (int i = 0; i < obj.Length; ++i)  
				{  
					o += obj[i].ToString() + ",";  
				}  
			}  
			Debug.Log(funcName + ":" + o);
			if (U3dPlugin == null)  
			{  
				U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);  
			}  
			if (U3dPlugin == null)  
			{  
				Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");  
				return;  
			}  
			//安卓端只接受两个字符串，未传的参数用"strNull"代替
			string o1 = "strNull";  
			string o2 = "strNull";  
			if (obj != null && obj.Length == 1)  
			{  
				o1 = obj[0].ToString();  
			}  
			else if (obj != null && obj.Length == 2)  
			{  
				o1 = obj[0].ToString();  
				o2 = obj[1].ToString(); 
			}  
			U3dPlugin.CallStatic("U3dCallIOS", funcName, o1, o2);  

		}  
		catch (Exception ex)  
		{  
			Debug.Log("not find func" + ex);
		}  
	}  

	//Unity调用android方法，在android端获取一个字符串，并且返回一个字符串  
	public static string U3dCallSDKReturnString(string funcName, params object[] obj)  
	{  
		// Applies the same argument rules but calls U3dCallIOSBackString and returns its string.
		// On any exception it returns string.Empty, which callers that split on commas see as one
		// empty field.
		string str;  
		try  
		{  
			Debug.Log(funcName);  
			Debug.Log("zqq---1---" + funcName);
			if (U3dPlugin == null)  
			{  
				U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);  
			}  
			string o1 = "strNull";  
			string o2 ="strNull";  
			if (obj != null && obj.Length == 1)  
			{  
				o1 = obj[0].ToString();  
			}  
			else if (obj != null && obj.Length == 2)  
			{  
				o1 = obj[0].ToString();  
				o2 = obj[1].ToString(); 
			}  
			Debug.Log("zqq---2---" + o1+o2);   
			//当sdk返回的类型是String时，方法就是CallStatic<string>,用于获取返回数据
			str = U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName,o1,o2);  
		}  
		catch(Exception)  
		{  
			Debug.Log("not find func");  
			str = string.Empty;  
		}  
		Debug.Log("zqq---3---" + str);  
		//返回数据到unity方
		return str;  
	}  

	#region 供SDK调用的方法
	/// <summary>
	/// 显示SDK界面
	/// </summary>
	public void CallU3d2Sdk(Action closeUI, string funcName)
	{  
		// Schedules CloseUI for 10 seconds later so closeUI runs even without a reply; code "113"
		// cancels that Invoke and runs it at once. funcName is sent both as the name and as the
		// single argument.
		_closeUI = closeUI;
		//U3d调用SDK防止调用了SDK没有回调而出程序出问题
		//设置一个延时取SDK关闭自存在的UI界面
		Invoke("CloseUI",10);
		U3dCallSDK(funcName,funcName);	
	}
	private void CloseUI()
	{
		if (_closeUI != null)
			_closeUI ();
	}
	//Sdk调用的U3D方法,根据返回的消息进行响应处理
	public void SDKCallU3D(string s)
	{
		// Cash changes go through Prefs.Instance.CurrentCash, so they are saved at once. Panels
		// are found by name path on each call, so those objects must exist under exactly these
		// names. Codes not listed do nothing.
		switch (s)
		{
		case "1":
			GameController.Instance.Relive();
			break;
		case "2"://完成奖励视频，给奖励
			// Key "2" is queried again: a first field of "2" or "3" grants 500 and "1" grants 50.
			// Any other value grants nothing and leaves the panel shown.
			string[] videoConfig = UnityCallSDK.U3dCallSDKReturnString ("2", "2").Split(',');
			if (videoConfig[0] == "2" 
				|| videoConfig[0] == "3" ) {
				Prefs.Instance.CurrentCash+=500;
				GameObject.Find ("SettingsCanvas").transform.Find ("bg").transform.Find ("LoginPanel").transform.gameObject.SetActive (false);
			}
			if (videoConfig[0] == "1") {
				Prefs.Instance.CurrentCash+=50;
				GameObject.Find ("SettingsCanvas").transform.Find ("bg").transform.Find ("LoginPanel").transform.gameObject.SetActive (false);
			}
			break;
		case "3":
			break;
		case "4"://更多游戏完成，给奖励
			// Same tiers as code "2", queried with key "4", closing luckPackage instead.
			string[] moreGamesConfig = UnityCallSDK.U3dCallSDKReturnString ("4", "4").Split(',');
			if (moreGamesConfig[0] == "2" 
				|| moreGamesConfig[0] == "3" ) {
				Prefs.Instance.CurrentCash+=500;
				GameObject.Find ("GameController").GetComponent<GameController> ().luckPackage.SetActive (false);
			}
			if (moreGamesConfig[0] == "1") {
				Prefs.Instance.CurrentCash+=50;
				GameObject.Find ("GameController").GetComponent<GameController> ().luckPackage.SetActive (false);
			}
			break;
		case "5":
			break;
		case "6"://翻倍完成
			// Codes "6" and "56" act alike: the win text shows 60 and 30 is added to cash.
			GameObject.Find ("GameController").GetComponent<GameController> ().winCash.text = "钞票 奖励 \t\t\t\t\t" + 60;
			Prefs.Instance.CurrentCash+=30;
			GameController.Instance.doubleCash.SetActive (false);
			break;
		case "7"://签到完成
			Prefs.Instance.CurrentCash+=50;
			GameObject.Find ("SettingsCanvas").transform.Find("bg").transform.Find ("upperStrip").transform.Find ("Button").GetComponent<CoinAD> ().CoinUI.SetActive (false);
			// Codes "7" and "57" also restart the shared countdown from time, which Start took
			// from config.
			UnityCallSDK.starttimer = false;
			UnityCallSDK.timer = time;
			break;
		case "51"://复活完成
			GameController.Instance.Relive();
			break;
		case "52"://分享业务领取奖励
			Prefs.Instance.CurrentCash+=50;
			GameObject.Find ("SettingsCanvas").transform.Find ("bg").transform.Find ("LoginPanel").transform.gameObject.SetActive (false);
			break;
		case "54"://更多业务领取奖励
			Prefs.Instance.CurrentCash+=50;
			GameObject.Find ("GameController").GetComponent<GameController> ().luckPackage.SetActive (false);
			break;			
		case "56"://倍率奖励领取
			GameObject.Find ("GameController").GetComponent<GameController> ().winCash.text = "钞票 奖励 \t\t\t\t\t" + 60;
			Prefs.Instance.CurrentCash+=30;
			GameController.Instance.doubleCash.SetActive (false);
			break;
		case "57"://签到领取奖励
			Prefs.Instance.CurrentCash+=50;
			GameObject.Find ("SettingsCanvas").transform.Find("bg").transform.Find ("upperStrip").transform.Find ("Button").GetComponent<CoinAD> ().CoinUI.SetActive (false);
			UnityCallSDK.starttimer = false;
			UnityCallSDK.timer = time;
			break;
		case "113":
			CancelInvoke ();
			_closeUI ();
			break;
		case "15":
			Time.timeScale = 1;
			break;
		case "106":
			Time.timeScale = 1;
			break;
		}
		// Handled after the switch: key "109" is queried, and when its first field is "0" or "1"
		// it is sent back through U3dCallSDK.
		if(s == "102"){
			string[] callConfig = UnityCallSDK.U3dCallSDKReturnString ("109", "109").Split(',');
			if(callConfig[0]=="0" || 
				callConfig[0]=="1"){
				UnityCallSDK.U3dCallSDK ("109", "109");
			}
		}
		if (s == "115") {
			Time.timeScale = 1;
		}
	}
	#endregion
	//Unity在U3D调用Android
	public void UnityCallAndroidMethod(string methodName,
		UnityEngine.Events.UnityAction successfulCallback,
		UnityEngine.Events.UnityAction cancelCallback, params object[] args)
	{
		//Not Android,return;
		if (Application.platform != RuntimePlatform.Android)
		{
			// Off Android the success callback runs at once. On Android both callbacks are stored
			// for UnityCallAndroidMethodCallback, and a second call before then replaces the
			// earlier pair.
			if (null != successfulCallback)
				successfulCallback();
			return;
		}

		// On Android the reply comes through UnityCallAndroidMethodCallback.
		_successfulCallback = successfulCallback;
		_cancelfulCallback = cancelCallback;
	}

	//安卓回调的方法
	//U3d统一回调方法
	public void UnityCallAndroidMethodCallback(string content)
	{
		// content is "status#id", e.g. "1#7" runs the success callback and logs id 7; any other
		// status runs the cancel callback. Text without '#' throws at values[1] before either
		// callback runs.
		string[] values = content.Split('#');
		Debug.Log(string.Format("Method Callback id {0} is {1}", values[1], values[0]));
		if (values[0] == "1")
		{
			if (null != _successfulCallback)
			{
				_successfulCallback();
			}
		}
		else
		{
			if (null != _cancelfulCallback)
			{
				_cancelfulCallback();
			}
		}
		// Clearing both callbacks means each stored pair fires at most once.
		_successfulCallback = null;
		_cancelfulCallback = null;
	}
	public void StartScene(){
		GameObject.Find ("GameController").GetComponent<GameController> ().startScene ();
	}
	public void ReceiveMsg(string message)
	{
		// Only on Android: the current activity's GetInfo returns nine '@'-separated sections.
		// Each section is a '#'-list aligned by position: ids, x, y, text, text size, then
		// touming, r, g and b.
		string result = "no str.";
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				Debug.Log("导入图片位置信息开始。");
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					Debug.Log("导入图片位置信息进行中。");
					result = jo.Call<string>("GetInfo");

					Debug.Log("导入图片位置信息执行Android方法结束。");

					Debug.Log(result);
					string[] infos = result.Split ('@');
					string[] ids = infos [0].Split ('#');
					string[] xs = infos[1].Split('#');
					string[] ys = infos[2].Split('#');
					string[] texts = infos[3].Split('#');
					string[] textsizes = infos [4].Split ('#');
					string[] toumings = infos [5].Split ('#');
					string[] rs = infos [6].Split ('#');
					string[] gs = infos [7].Split ('#');
					string[] bs = infos [8].Split ('#');
					// Ids already present keep their first entry, so later messages never
					// overwrite it. A shorter list or a bad number throws, and the catch logs it,
					// keeping the entries added so far.
					for (int i = 0; i < ids.Length; i++) {
						if (!TextureInfo.ContainsKey (ids[i])) {
							TextureInfo.Add (ids[i], new TextureInfo (ids[i], xs[i], ys[i], texts[i],textsizes[i],toumings[i],rs[i], gs[i], bs[i]));
						}
					}

					Debug.Log("导入图片位置信息结束。");

					Debug.Log("result = " + result);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
