/*
 * Loading screen that loads TemporaryInformation's target level asynchronously while freeing
 * unused assets, and animates a localized loading label with dots. The load is held back from
 * activation. Only when the asset unload finishes does UnloadAssets call ActivateScene, which lets
 * the scene switch and lowers the loading priority again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Text;

public class TargetSceneLoader : MonoBehaviour
{    
    StringBuilder builder = new StringBuilder();    
    public tk2dTextMesh text;
    int _points = 0;
    string localString;
    AsyncOperation async;
    AsyncOperation unload;
    void Start()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;
                
        if (GameObject.Find("tk2dUIManager") != null)
        {
            GameObject.Destroy(GameObject.Find("tk2dUIManager"));
        }
        localString = LanguageManager.GetText("_loading");
        StartLoading();
    }

    public void StartLoading()
    {
        // Point is started last because it reads both unload and async, which the first two
        // coroutines assign before their first yield.
        StartCoroutine("UnloadAssets");        
        StartCoroutine("load");
        StartCoroutine("Point");
    }

    public void StartLoadingAdditive()
    {
        StartCoroutine("UnloadAssets");
        StartCoroutine("loadAdditive");
        StartCoroutine("Point");
    }

    IEnumerator load()
    {        
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
        async = Application.LoadLevelAsync(TemporaryInformation.SharedInformation.TargetLevelName);
        // With activation held, progress stops near 0.9 and isDone stays false until ActivateScene
        // sets the flag.
        async.allowSceneActivation = false;                
        yield return async;
    }

    IEnumerator loadAdditive()
    {
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
        async = Application.LoadLevelAdditiveAsync(TemporaryInformation.SharedInformation.TargetLevelName);
        async.allowSceneActivation = false;
        yield return async;        
    }

    public void ActivateScene()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        async.allowSceneActivation = true;        
    }

    IEnumerator UnloadAssets()
    {
        GC.Collect();
        unload = Resources.UnloadUnusedAssets();
        while (!unload.isDone)
        {
            Debug.Log("Unload: "+unload.progress);                        
            yield return null;
        }
        Debug.Log("Activate scene");
        ActivateScene();
    }
    

    IEnumerator Point()
    {        
        // Runs until both the level load and the asset unload report done.
        while (!async.isDone || !unload.isDone)
        {
            Debug.Log("Load: " + async.progress);            
            builder.Length = 0;
            builder.Insert(0, localString);            
            // The dot count cycles 1, 2, 3, 4, 5, 0 every half second and is appended after the
            // localized text.
            _points++;
            if (_points > 5)
            {
                _points = 0;
            }
            builder.Append('.', _points);
            if (text != null)
            {
                text.text = builder.ToString();
                text.Commit();
            }            
            yield return new WaitForSeconds(0.5f);
        }
    }
}
