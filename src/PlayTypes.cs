/// <summary>
/// Game modes, saved as ints under the TypePlay preference; Map selects the countdown clock.
/// </summary>
public enum PlayTypes
{
    Free = 1,
    Map = 2,
    Time = 3
}
