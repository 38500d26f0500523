/// <summary>
/// Holder of the bonus-card colour (CardBonus.cardType).
/// </summary>
public class CardReply
{
    public enum Type
    {
    }
}
