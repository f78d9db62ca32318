/*
 * Plain data for one chi entry: a tile, a player seat ID and a pattern list of ints.
 */
using System.Collections.Generic;


public class ResultChi
{
    public int tile;
    public int playerSeatId;
    public List<int> pattern;
}
