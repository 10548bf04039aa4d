public enum ControlMode
{
    TapToMove,
    JoysticsVisibleMR,
    JoysticsInvisibleMR
}
