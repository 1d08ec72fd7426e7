/// <summary>
/// Sixty seconds, with hints.
/// </summary>
public class Mode_Classic : Mode
{
	public Mode_Classic() : base(MagmaMenu.MODE_CLASSIC, 60, true, false, 8)
	{}
}
