/// <summary>
/// Help screen that takes all its behaviour from GuiScreenWithPages.
/// </summary>
public class UltimateHoldemPoker_HelpScreen : GuiScreenWithPages 
{
	#region Unity API

	#endregion
}
