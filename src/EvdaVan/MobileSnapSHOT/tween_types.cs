namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// The tweens that ExtensionMethods.ResetAndPlayOnceTweenForward plays.
    /// </summary>
    public enum tween_types
    {
        POSITION
    }
}
