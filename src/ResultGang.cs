/*
 * Plain data for one gang entry: tile, seat, pattern, style, action ID and style score.
 */
using System.Collections.Generic;


public class ResultGang
{
    public int tile;
    public int playerSeatId;
    public List<int> pattern;
    public int style;
    public int actionID;
    public int styleScore;
}
