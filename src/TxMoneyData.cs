/*
 * Holds money amounts and an isDelta flag for the panel's money refresh.
 */
using System.Collections.Generic;

public class TxMoneyData
{
	public List<long> moneys;

	public bool isDelta;
}
