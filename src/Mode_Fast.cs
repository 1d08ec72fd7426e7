/// <summary>
/// Thirty seconds, with hints.
/// </summary>
public class Mode_Fast : Mode
{
	public Mode_Fast() : base(MagmaMenu.MODE_FAST, 30, true, false, 8)
	{}
}
