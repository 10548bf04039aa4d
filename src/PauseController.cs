/*
 * Pause panel that is shown by moving it to the origin and hidden by moving it far away, pausing
 * or resuming time to match. The menu button force-resumes time and then loads the menu through
 * LevelLoader without a save.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    public tk2dUIItem Open, Menu, Close;

    // Use this for initialization
    void Start()
    {
        Menu.OnClick += () =>
        {
            TimeExtension.ForceResume();
            TemporaryInformation.SharedInformation.TargetLevelName = "menu";
            TemporaryInformation.SharedInformation.LoadSave = false;
            Application.LoadLevel("LevelLoader");
        };
        Close.OnClick += () =>
        {
            Hide();
        };
        Open.OnClick += () =>
        {
            Show();
        };
    }

    public void Show()
    {
        TimeExtension.Pause();

		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
    }

    public void Hide()
    {
        TimeExtension.Resume();

		// Moving it 100000 units on x and y takes the panel out of view while keeping its depth.
		transform.localPosition = new Vector3(100000, 100000, transform.localPosition.z);
    }
}
