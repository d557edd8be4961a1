/*
 * Keeps one AnalyticsStartup alive across scene loads, which asks an Android Java class to check
 * the install referrer. InstallReferrer takes a referrer string, unescapes and parses it as a
 * query, passes any utm_ values to the matching GoogleUniversalAnalytics calls, then instantiates
 * the analytics prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsStartup : MonoBehaviour {

	private static AnalyticsStartup instance = null;

	public GameObject analytics;

	// Use this for initialization
	void Start () {
		// The first instance persists and later copies destroy themselves, so CheckReferrer runs
		// only once per process.
		if (instance == null)
		  {
		    instance = this;
		    DontDestroyOnLoad(this.gameObject);
			CheckReferrer();
		  } 
		else
		  {
		    Destroy(this.gameObject);
		  }
	}

	public void CheckReferrer(){
		try
		{
		Debug.Log("Checking Referrer...");
		AndroidJNIHelper.debug = true;

		using (var referrer = new AndroidJavaClass("com.dalderio.steamdefense.AndroidNotifications.CampaignTrackingReceiver"))
		{
		 referrer.CallStatic("checkReferrer");
		}
		}
		catch(System.Exception e)
		{
			// Any exception from the Java call is logged and swallowed.
			Debug.LogError("Exception: "+e);
		}
	}

	public void InstallReferrer(string referrer){

		Debug.Log("Received referrer: "+referrer);

		if (!string.IsNullOrEmpty(referrer))
		{
			// The whole referrer is unescaped here, and each value is unescaped again inside
			// QueryParse.
			var parsed = QueryParse(WWW.UnEscapeURL(referrer));
			if (parsed.ContainsKey("utm_source"))
		{
			GoogleUniversalAnalytics.addCampaignSource(parsed["utm_source"]);
		}
		if (parsed.ContainsKey("utm_medium"))
		{
			GoogleUniversalAnalytics.addCampaignMedium(parsed["utm_medium"]);
		}
		if (parsed.ContainsKey("utm_term"))
		{
			GoogleUniversalAnalytics.addCampaignKeyword(parsed["utm_term"], false);
		}
		if (parsed.ContainsKey("utm_content"))
		{
			GoogleUniversalAnalytics.addCampaignContent(parsed["utm_content"], false);
		}
		if (parsed.ContainsKey("utm_campaign"))
		{
			GoogleUniversalAnalytics.addCampaignName(parsed["utm_campaign"]);
		}
		}

		// This runs even when the referrer is null or empty.
		Instantiate(analytics);
	}

	public static Dictionary<string, string> QueryParse(string url) {
     Dictionary<string, string> result = new Dictionary<string, string>();

     // With no '?', IndexOf gives -1, so the whole string is parsed: "a=1&b" yields {a:1}, because
     // "b" has no '='.
     foreach( var param in url.Substring(url.IndexOf('?') + 1).Split('&') ) {
         var parts = param.Split('=');
         if (parts.Length < 2) continue;
         // A repeated key keeps its last value, and text after a second '=' is dropped.
         result[parts[0]] = System.Uri.UnescapeDataString(parts[1]);
     }

     return result;
 }
}
