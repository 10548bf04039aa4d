using System.Collections;
using UnityEngine;

public class OpenPage : MonoBehaviour
{
    public string[] Pages;
    private int index;

	// Use this for initialization
	void Start ()
	{
        GetComponent<tk2dUIItem>().OnClick += () =>
	    {
            // Each click starts again from the first page.
            index = 0;
	        StartCoroutine(Open());
	    };
    }

    private IEnumerator Open()
    {
        if (index >= Pages.Length)
        {
            yield break;
        }
        var previousTime = Time.realtimeSinceStartup;
        Application.OpenURL(Pages[index]);
        // An app that opens the page pauses the game, so once half a second of frames has run, over
        // a second has passed; under a second means nothing opened it, and the next page is tried.
        while (Time.realtimeSinceStartup - previousTime < 0.5f)
        {
            yield return null;
        }
        if (Time.realtimeSinceStartup - previousTime <= 1)
        {
            index++;
            StartCoroutine(Open());
        }
    }
}
