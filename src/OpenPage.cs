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
	        Open();
	    };
    }

    private void Open()
    {
        if (index >= Pages.Length)
        {
            return;
        }
        var previousTime = Time.timeSinceLevelLoad;
        Application.OpenURL(Pages[index]);
        // If under a second passed around OpenURL, the next page is tried.
        if (Time.timeSinceLevelLoad - previousTime <= 1)
        {
            index++;
            Open();
        }
    }
}
