/*
 * Holds per-seat score items and an isDelta flag for score refresh.
 */
using System.Collections.Generic;

public class TxScoreData
{
	public List<ScoreItem> scores;

	public bool isDelta;
}
