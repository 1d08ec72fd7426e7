/// <summary>
/// Sixty seconds; the left picture is player 1's, the right player 2's.
/// </summary>
public class Mode_TwoPlayers : Mode
{
	public Mode_TwoPlayers() : base(MagmaMenu.MODE_TWO_PLAYERS, 60, false, false, 8)
	{}
}
