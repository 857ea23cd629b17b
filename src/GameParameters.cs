using UnityEngine;
using System.Collections;
using System.Xml;

public class GameParameters : MonoBehaviour_CustomBase
{
	public string baseURL = "http://www.game-portal.example/connecteurs/access.asp";
	protected const string REQUEST_ACTION_EMERGENCY_SHUTDOWN = "ActivateApp";
	
	public bool debug = false;
	public string applicationNameOnServer = string.Empty;
	public string applicationVersionOnServer = "1.0";
	
	protected enum DebugLogType
	{
		LOG, WARNING, ERROR
	};
	protected void DebugLog(string debugString, Component comp = null, DebugLogType debugType = DebugLogType.LOG)
	{
		if (debug)
		{
			string toDebug;
			if (comp != null)
			{
				toDebug = comp.gameObject.name + "("+ comp.name +") " + Time.time.ToString("00.00")+": " + debugString;
			}
			else
			{
				toDebug = "GameParameters Static " + Time.time.ToString("00.00")+" : " + debugString;
			}
			
			switch (debugType)
			{
				case DebugLogType.LOG:
					Debug.Log(toDebug);
					break;
				case DebugLogType.WARNING:
					Debug.LogWarning(toDebug);
					break;
				case DebugLogType.ERROR:
					Debug.LogError(toDebug);
					break;
				default:
					Debug.Log(toDebug);
					break;
			}
		}
	}
	
	protected string GetCommonServerRequestParameters()
	{
		string devicePlatform = string.Empty;
		
		#if UNITY_IOS
		devicePlatform = "IOS";
		#elif UNITY_ANDROID
		devicePlatform = "ANDROID";
		#endif
		
		if (string.IsNullOrEmpty(devicePlatform)) devicePlatform = "UNKNOWN";
		return "g="+ applicationNameOnServer + "&V=V" + applicationVersionOnServer + "&pf=" + devicePlatform + "&c=" + devicePlatform + "_" + applicationNameOnServer + "_V" + applicationVersionOnServer + "_AAAMMM&lg=" + Application.systemLanguage.ToString().Substring(0, 2).ToUpper();
	}
	
	public string GetGameParametersRequest()
	{
		return baseURL + "?Action=" + REQUEST_ACTION_EMERGENCY_SHUTDOWN + "&" + GetCommonServerRequestParameters();
	}
	
	protected void Start()
	{
		DebugLog("Start");
		
		DontDestroyOnLoad(gameObject);
		
		StartCoroutine(GetEmergencyShutdownInstructions());
	}
	
	protected IEnumerator GetEmergencyShutdownInstructions()
	{
		DebugLog("GameParameters request start");
		
		#if !UNITY_EDITOR
		yield return null;
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			string gameParametersRequestUrl = GetGameParametersRequest();
			DebugLog("GameParameters request url ("+gameParametersRequestUrl.Length+") : " + gameParametersRequestUrl);
			WWW wwwMain = new WWW(gameParametersRequestUrl);
			if (wwwMain == null)
			{
				DebugLog("... WWW NULL ...");
			}
			else
			{
				DebugLog("... WWW NOT NULL ...");
			}
			while (!wwwMain.isDone)
			{
				yield return new WaitForSeconds(0.1f); 
			}
			if (wwwMain.isDone)
			{
				DebugLog("... WWW returned..." + (string.IsNullOrEmpty(wwwMain.error) && !string.IsNullOrEmpty(wwwMain.text) ? wwwMain.text : "Chaine nulle ou vide"));
			}
			if (wwwMain.isDone && string.IsNullOrEmpty(wwwMain.error) && wwwMain.text.Contains("<GARLEZO>"))
			{
				if (string.IsNullOrEmpty(wwwMain.error)) DebugLog("GameParameters request NO ERROR: " + wwwMain.text);
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(wwwMain.text);
				if (xmlDoc != null)
				{
					XmlNode node_ActivateApp = xmlDoc.LastChild;
					if (node_ActivateApp.Name != "GARLEZO")
					{
						DebugLog("GameParameters request : no ActivateApp node found in " + wwwMain.text);
					}
				}
				else
				{
					DebugLog("GameParameters request : no XmlDoc found in " + wwwMain.text);
				}
			}
			else if (wwwMain.isDone)
			{
				if (string.IsNullOrEmpty(wwwMain.error) && !string.IsNullOrEmpty(wwwMain.text))
				{
					DebugLog("GameParameters request ERROR: text = " + wwwMain.text);
				}
				else
				{
					DebugLog("GameParameters request ERROR: error = " + wwwMain.error);
				}
			}
		}
		else
		{
			DebugLog("No network access");
		}
		#else
		yield return null;
		#endif
	}
}
