/// <summary>
/// Declares plain enums for the game's clickable objects, events, relations, combat stages,
/// targeting, items, quests, stats and store platforms; none sets explicit values, so each member's
/// integer is its zero-based position.
/// </summary>
public enum clickableType
{
	NPC,
	Crew,
	InTeam,
	Reward,
	Info,
	Exit,
	ToDeck,
	Battle,
	ToRoom,
	FirstBattle,
	SeachItem,
	MainInterfaceLoader,
	ExitPlus,
	GrindZone
}

public enum eventType
{
	BATTLE,
	SCENE,
	INSTANT,
	QUEST
}

public enum NPC_RELATION
{
	/// <summary>
	/// Values run from HATE at 0 up to LOVE at 7, so numeric comparisons follow this listed order.
	/// </summary>
	HATE,
	DISGUST,
	BAD,
	NEUTRAL,
	GOOD,
	FRIEND,
	ADORE,
	LOVE
}

public enum actorZoneType
{
	STAND,
	SIT,
	LAY
}

public enum TurnStage
{
	BEGIN,
	END,
	DAMAGE,
	DOWN
}

public enum TargetSelection
{
	ALL,
	NONE,
	SELF,
	TARGET,
	FOE,
	FRIEND,
	ALL_FOES,
	ALL_FRIENDS,
	DOWN
}

public enum StoryPhase
{
	STEAM_NEWBIE,
	STEAM_GOT_BANDITS
}

public enum itemType_NEW
{
	CUSTOM_WEAPON,
	WEAPON,
	DEVICE,
	MAGIC,
	SSTONE,
	CRAFT_RES,
	SKILL
}

public enum StoreTypes
{
	EMULATOR,
	GPLAY,
	APPSTORE
}

public enum questConditionType
{
	SNUM,
	STRIGGER,
	RESOURCE,
	EQUIPMENT,
	BLUEPRINT,
	KILLS,
	CHARACTER
}

public enum rewardType
{
	/// <summary>
	/// WEAPON is 0 here but 1 in itemType_NEW, so casting between the two enums by number does not
	/// match names.
	/// </summary>
	WEAPON,
	DEVICE,
	MAGIC,
	SKILL
}

public enum theElement
{
	FIRE,
	ICE,
	ETHER,
	ELECTRO
}

public enum PlusModificators
{
	DAMAGE,
	DEFENCE,
	SPEED,
	STR,
	DEX,
	PER,
	MND,
	LCK,
	CHA,
	WIL,
	ACC,
	EVA,
	TECH,
	HP,
	EP
}

public enum RelationStates
{
	/// <summary>
	/// NEUTRAL is 0 here but 3 in NPC_RELATION.
	/// </summary>
	NEUTRAL,
	HATE,
	MISTRUST,
	PAL,
	FRIENDSHIP,
	LOVE
}

public enum QuestState
{
	Hide,
	Open,
	Active,
	Done,
	Failed
}

public enum PlaceObjectState
{
	AlwaysOpen,
	OpenByWalk,
	Hidden
}

public enum PlayerMoveState
{
	Stop,
	Move
}

public enum theStat
{
	STR,
	DEX,
	PER,
	MND
}
