public enum EyeState
{
    Open,
    Closed,
    Hide
}
