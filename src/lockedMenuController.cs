/// <summary>
/// The message popup for a locked mode, saying what unlocks it. Set type before calling Setup.
/// </summary>
public class lockedMenuController : messageMenuController
{
	public string type;

	public override void Setup()
	{
		message = I2.Loc.ScriptLocalization.Get("locked." + type);
		base.Setup();
	}
}
