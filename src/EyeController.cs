/*
 * Shows one of two eye objects, both, or neither through a scene-wide singleton; SetState toggles
 * their active flags and remembers the state so repeated requests do nothing.
 */
using UnityEngine;

public class EyeController : MonoBehaviour
{
    public static EyeController Instance;

    public GameObject Open;

    public GameObject Closed;

    /// <summary>
    /// Nullable so that the first SetState call can never match it and always applies.
    /// </summary>
    private EyeState? _currentState;

    void Awake()
    {
        // A second copy destroys its whole GameObject and keeps the first Instance.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    // Use this for initialization
	void Start ()
	{
        // No state is set before this, so Open and Closed are deactivated here.
        SetState(EyeState.Hide);
	}

    public void SetState(EyeState state)
    {
        if (state == _currentState)
        {
            return;
        }

        switch (state)
        {
            case EyeState.Closed:
                Open.SetActive(false);
                Closed.SetActive(true);
                break;
            case EyeState.Open:
                Open.SetActive(true);
                Closed.SetActive(false);
                break;
            case EyeState.Hide:
                Open.SetActive(false);
                Closed.SetActive(false);
                break;
        }
        // Recorded even for a value no case handles, in which case neither object changes.
        _currentState = state;
    }
}
