using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PushNotificationController : MonoBehaviour {
	
	public string serverUrl = "http://203.0.113.10:8000/subscribe";
	
	public void Start()
	{
		// Only records whether a user id was already stored; registration below depends on GCM
		// state instead.
		bool _isRegistered = false;
		
		string userId = PlayerPrefs.GetString("PushUser", String.Empty);
		if(string.IsNullOrEmpty(userId))
		{
			_isRegistered = false;
			// A new id is kept only after PostToServer runs, so each launch before then generates
			// a different one.
			userId = Guid.NewGuid().ToString();
		}
		else
		{
			_isRegistered = true;
		}

		GCM.Initialize();
		
		// Set a delegate for when we get the registration id back from GCM.
		GCM.SetRegisteredCallback((registrationId) => {
			Debug.Log("Registered!!! " + registrationId);

			// Push the registration id to the server so that it can send notifications to this device.
			StartCoroutine(PostToServer(userId, registrationId, "android"));
		});
		
		// If we've never gotten a registration id, call register. Once the registration
		// succeeds on gcm servers, the registered callback is called.
		if(!GCM.IsRegistered())
		{
			GCM.Register(new string[]{"YOUR_GCM_SENDER_ID"});
		} else {
			Debug.Log("Device push id: " + GCM.GetRegistrationId());
		}
	}

	public IEnumerator PostToServer(string user, string id, string platform)
	{
		// Values are concatenated without escaping, so a quote in any of them would break the
		// JSON.
		string jsonString = "{ \"user\":\"" + user + "\", \"type\":\"" + platform + "\", \"token\":\"" + id + "\" }";

		Hashtable headers = new Hashtable();
		headers["Content-Type"] = "application/json";
		
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
		
		WWW www = new WWW(serverUrl, encoding.GetBytes(jsonString), headers);
		
		yield return www;
		
		// The user id is stored even when the request failed, so a failed post is not retried by
		// id check.
		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}
		
		Debug.Log("Posted to server");

		PlayerPrefs.SetString("PushUser", user);
		PlayerPrefs.Save();
	}
}
