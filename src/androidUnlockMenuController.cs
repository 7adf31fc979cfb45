/// <summary>
/// The locked mode popup as the Android store build shows it, saying what unlocks that type.
/// </summary>
public class androidUnlockMenuController : lockedMenuController
{
}
