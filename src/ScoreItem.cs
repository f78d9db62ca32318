/// <summary>
/// Pairs a local seat number with an integer score.
/// </summary>
public class ScoreItem
{
	public int localSeat;

	public int score;
}
