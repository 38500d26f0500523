/// <summary>
/// Holder of the bonus-card colour (CardBonus.cardType). BonusCardsManager keeps one deck per
/// colour, in this order: red, green, blue, yellow, purple.
/// </summary>
public class CardReply
{
    public enum Type
    {
        Red,
        Green,
        Blue,
        Yellow,
        Purple
    }
}
