/// <summary>
/// The full game is unlocked only by buying it.
/// </summary>
public static class UnlockController
{
    public static bool CheckUnlock()
    {
        return Unibiller.GetPurchaseCount("full_game") > 0;
    }
}
