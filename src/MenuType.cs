/// <summary>
/// Eight menu kinds numbered zero to seven, Team first, TradeConsumables last.
/// </summary>
public enum MenuType
{
	Team = 0,
	Bag,
	Log,
	Army,
	File,
	Settings,
    Trade,
    TradeConsumables
}
