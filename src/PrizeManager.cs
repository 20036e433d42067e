/*
 * Serializable list of daily prizes, which TimeHelper saves entry by entry by index.
 */
using System.Collections.Generic;

[System.Serializable]
public class PrizeManager
{
    public List<DailyPrize> prizesList;
}
