/*
 * Groups a settlement's title text, pattern rows, extra detail lists and chicken data.
 */
using System.Collections.Generic;


public class SettlementDetailData
{
    public string titleDesc;
    
    public List<SettlementPatterns> patternDatas;
    public List<SettlementMoreDetail> moreDetailDatas;
    public FanChickenData chickenData;
}
