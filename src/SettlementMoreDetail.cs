/*
 * Wraps one list of MorePatterns items for use in the settlement detail data.
 */
using System.Collections.Generic;


public class SettlementMoreDetail
{
    public List<MorePatterns> detailItemList;
}
