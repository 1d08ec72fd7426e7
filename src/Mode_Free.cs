/// <summary>
/// No time limit and no coins.
/// </summary>
public class Mode_Free : Mode
{
	public Mode_Free() : base(MagmaMenu.MODE_FREE, -1, true, false, 0)
	{}
}
