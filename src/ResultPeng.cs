/*
 * Plain data for one peng entry: a tile, a player seat ID and a pattern list.
 */
using System.Collections.Generic;


public class ResultPeng
{
    public int tile;
    public int playerSeatId;
    public List<int> pattern;
}
