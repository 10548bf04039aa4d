/*
 * On Android, makes sure the main expansion file exists, requesting it when absent, then waits
 * until two language resources load before opening the first scene; other platforms open that
 * scene at once. Start picks the path and sets the noStorage flag that OnGUI reads, and
 * CoroutineLoadLevel does the waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObbDownloader : MonoBehaviour
{
	private bool noStorage;

	private void Start()
	{
		if( !GooglePlayDownloader.RunningOnAndroid() )
		{
			UnityEngine.Debug.Log( "Not android" );
			Application.LoadLevel("!FirstLoadScene");
			return;
		}

		string expPath = GooglePlayDownloader.GetExpansionFilePath();
		// With no storage path no coroutine starts, so the scene stays here and OnGUI shows why.
		if (expPath == null)
		{							
			noStorage = true;
            UnityEngine.Debug.Log("External storage is not available!");			
		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath( expPath );
			if ( mainPath == null )
			{
                UnityEngine.Debug.Log("GooglePlayDownloader.FetchOBB ()");
				GooglePlayDownloader.FetchOBB();
			}
			// This runs even right after FetchOBB, polling until the fetched resources can be
			// loaded.
			StartCoroutine( CoroutineLoadLevel() );
		}
	}

	// GUI calls work only inside OnGUI.
	private void OnGUI()
	{
		if (noStorage)
			GUI.Label(new Rect(10, 10, Screen.width-10, 20), "External storage is not available!");
	}
	
	protected IEnumerator CoroutineLoadLevel()
	{
		bool testResourceLoaded = false;
		while (!testResourceLoaded)
		{
            UnityEngine.Debug.Log("Check Resource");
			yield return new WaitForSeconds( 0.5f );
			// Both resources must load in the same check; otherwise the loop waits another half
			// second, with no cap on tries.
			if( Resources.Load( "Languages/English" ) != null &&
			    Resources.Load( "Languages/Russian" ) != null)
			{
				yield return new WaitForSeconds( 0.5f );
				testResourceLoaded = true;
			}
		}
        UnityEngine.Debug.Log("Start load level");
		Application.LoadLevel("!FirstLoadScene");
	}
}
