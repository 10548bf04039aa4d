using UnityEngine;

public class ControllerModeSelector : MonoBehaviour {        
    
    private TapController _tapController;
    private JoystickController _joystickController;

    [SerializeField]
    private ControlMode _controlMode;

    public ControlMode ControlMode
    {
        get { return _controlMode; }
        set
        {
            // Reacts only to a real change.
            if (_controlMode != value)
            {
                _controlMode = value;                
                ChangeControlMode(_controlMode);
            }
        }
    }
    private void Start()
    {
        _tapController = GetComponent<TapController>();
        _joystickController = GetComponent<JoystickController>();
        
        // The mode stored in Settings replaces the serialized one and is applied here once.
        _controlMode = (ControlMode)PlayerInformation.SharedInformation.ControlType;
        ChangeControlMode(_controlMode);
    }

    private void ChangeControlMode(ControlMode mode)
    {        
        // Enables the matching controller and disables the other one. Unknown modes fall back to
        // tap. A missing component is skipped.
        switch (mode)
        {
            case ControlMode.TapToMove:
            default:
                if (_tapController != null)
                    _tapController.enabled = true;
                if (_joystickController != null)
                    _joystickController.enabled = false;
                break;
            case ControlMode.JoysticsVisibleMR:
            case ControlMode.JoysticsInvisibleMR:
                if (_joystickController != null)
                    _joystickController.enabled = true;
                if (_tapController != null)
                    _tapController.enabled = false;
                break;
        }
    }
}
