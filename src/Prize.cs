/// <summary>
/// Serializable reward: a coin amount, or a power-up kind with an amount.
/// </summary>
[System.Serializable]
public class Prize
{
    public enum PrizeType { Coin, PowerUp }
    public enum PowerUp { None, SpecialStartReady, SpecialRecharge, MagP, BodyArmor, DobleCombo }

    public PrizeType prizeType;
    public PowerUp powerUp;
    public int Reward;
}
