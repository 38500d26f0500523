/// <summary>
/// Eight mode values numbered zero to seven, SHIP_DECK first, EVENT_BATTLE last.
/// </summary>
public enum GameMode
{
	SHIP_DECK = 0,
	P_ROOM,
	GRIND_ZONE,
	BATTLE,
	SCENE,
	TIME_PASS,
	NEW_GAME,
    EVENT_BATTLE
}
