/*
 * Boots the app. Awake picks the tk2d asset scale from the screen's shorter side. Start keeps the
 * screen awake, loads a language pack matching the system language unless one is already loaded,
 * and starts Facebook init. Update then moves to the headphones scene on the first frame that the
 * pack reports loaded.
 */
using UnityEngine;
using Facebook;

public class FirstLoaderScript : MonoBehaviour
{
    private void Awake()
    {
        var currentHeight = (float)Screen.height;
        Debug.Log(Screen.orientation);
        // Unknown orientation counts as landscape. Landscape reads the height and portrait reads
        // the width, so 1920x1080 and 1080x1920 both give 1080.
        if (Screen.orientation == ScreenOrientation.Landscape 
            || Screen.orientation == ScreenOrientation.LandscapeLeft 
            || Screen.orientation == ScreenOrientation.LandscapeRight 
            || Screen.orientation == ScreenOrientation.Unknown)
        {
            currentHeight = Screen.height;
            Debug.Log("Landscape");
        }
        else
        {
            currentHeight = Screen.width;
            Debug.Log("Portrait");
        }
        // 1080 and up gives 4x, 480 and below gives 1x, and anything between, such as 720, gives
        // 2x.
        if (currentHeight >= 1080)
        {
            tk2dSystem.CurrentPlatform = "4x";
        }
        else if (currentHeight <= 480)
        {
            tk2dSystem.CurrentPlatform = "1x";
        }
        else
        {
            tk2dSystem.CurrentPlatform = "2x";
        }
        Debug.Log("Height: " + currentHeight);
    }

	private void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if (!LanguageManager.PackLoaded)
        {
	        // Only French, German, Russian and Spanish are mapped here; every other system
	        // language falls back to English.
	        switch (LanguageManager.GetApplicationSystemLanguage())
	        {
                case SystemLanguage.French:
                    LanguageManager.LoadLanguageFile(Language.French);
                    break;
                case SystemLanguage.German:
                    LanguageManager.LoadLanguageFile(Language.German);
                    break;
                case SystemLanguage.Russian:
                    LanguageManager.LoadLanguageFile(Language.Russian);
                    break;
                case SystemLanguage.Spanish:
                    LanguageManager.LoadLanguageFile(Language.Espaniol);
                    break;
                default:
                    LanguageManager.LoadLanguageFile(Language.English);
                    break;
	        }
		}

        FB.Init(() =>
		{
            Debug.Log("Init complete");
		});
    }

    private void Update()
    {
        // This is checked every frame, so the scene switches as soon as the pack is loaded.
        if (LanguageManager.PackLoaded)
        {
            Application.LoadLevel("HeadphonesScene");
        }
    }
}
