/// <summary>
/// Sixty seconds; no hints, the marks are hidden and Stop ends the round.
/// </summary>
public class Mode_Blind : Mode
{
	public Mode_Blind() : base(MagmaMenu.MODE_BLIND, 60, false, true, 8)
	{}
}
