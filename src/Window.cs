/*
 * Base for UI windows shown one at a time. ShowWindow closes the window held in static
 * _showedWindow and takes its place. Each closed window is pushed onto the shared static
 * windowStack, which Back pops to return to the previous window. Transitions fade the curtain
 * sprite and move the window between _showedPos and _hiddenPos, and while a window is shown,
 * pressing Escape calls Back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Window : MonoBehaviour
{
    protected Vector3 _showedPos = new Vector3(0, 0, 100.0f);
    protected Vector3 _hiddenPos = new Vector3(5000, 0, 0);

    protected static Window _showedWindow;
    protected static List<Window> windowStack; 

    public tk2dSprite curtain;

	public virtual void ShowWindow () 
    {              
        if (windowStack == null)
            windowStack = new List<Window>();

	    if (_showedWindow != null)
	    {
	        _showedWindow.CloseWindow();
	    }

        Debug.Log ("Open " + gameObject.name);        
        // When showing, the curtain turns opaque at once, the window jumps into place after 0.5 s,
        // and then the curtain fades out over 0.5 s.
        StartCoroutine(DragWindow(_showedPos, 0.5f, 0.5f, true));
	    _showedWindow = this;
        StartCoroutine("CheckBackButton");
	}

    public virtual void CloseWindow()
    {
        StopCoroutine("CheckBackButton");
        Debug.Log("Close " + gameObject.name);
        if (windowStack == null)
            windowStack = new List<Window>();
        windowStack.Add(this);        
        StartCoroutine(DragWindow(_hiddenPos, 0.5f, 0, false));
    }

    IEnumerator CheckBackButton()
    {
        // Skips a frame so that an Escape press which opened this window, still reported by
        // GetKeyDown in this frame, does not close it at once.
        yield return null;
        yield return StartCoroutine(WaitForKeyDown(KeyCode.Escape));
        Back();
    }

    

    private IEnumerator WaitForKeyDown(KeyCode keyCode)
    {        
        while (!Input.GetKeyDown(keyCode))
        {
            yield return null;
        }
    }
    
    public virtual void Back()
    {        
        StopCoroutine("CheckBackButton");
        if(windowStack.Count <= 0)
            return;
        // Showing the top window closes the current one, which pushes it onto the stack, so the
        // two removals drop that pushed window and the one just shown. With stack [A] and current
        // B, A shows, the stack becomes [A, B], then [].
        windowStack[windowStack.Count - 1].ShowWindow();        
        windowStack.RemoveAt(windowStack.Count-1);
        windowStack.RemoveAt(windowStack.Count - 1);
    }
    
    protected IEnumerator DragWindow(Vector3 to, float time, float pauseTime, bool show)
    {        
        curtain.gameObject.GetComponent<BoxCollider>().enabled = true;
        if (show)
        {            
            curtain.color = new Color(0, 0, 0, 1);              
        }
        else
        {            
            curtain.color = new Color(0, 0, 0, 0);     
        }        
        yield return new WaitForSeconds(pauseTime);        
        if (show)
        {
            transform.localPosition = to;
        }

        for (float t = 0; t < time; t+=tk2dUITime.deltaTime)
        {            
            // Sine easing: with time 0.5 at t 0.25, nt is sin(π/4) ≈ 0.71, so a showing curtain's
            // alpha is about 0.29.
            float nt = Mathf.Clamp01(t / time);
            nt = Mathf.Sin(nt * Mathf.PI * 0.5f);            
            if (show)
            {
                curtain.color = new Color(0, 0, 0, 1 - nt);                
            }
            else
            {                
                curtain.color = new Color(0, 0, 0, nt);                
            }                
            yield return 0;
        }        
        if (show)
        {            
            curtain.color = new Color(0, 0, 0, 0);            
        }
        else
        {			
            transform.localPosition = to;
            curtain.color = new Color(0, 0, 0, 1);			
        }
        curtain.gameObject.GetComponent<BoxCollider>().enabled = false;

        yield return 0;
    }    
}
