/// <summary>
/// One day's prize together with a flag for whether it was obtained.
/// </summary>
[System.Serializable]
public class DailyPrize
{
    public Prize prize;
    public bool obtained;
}
