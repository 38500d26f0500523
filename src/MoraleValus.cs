/// <summary>
/// Nineteen values numbered zero to eighteen, with NOTHING last at eighteen.
/// </summary>
public enum MoraleValus
{
	Girl,
	Boy,
	Tech,
	Mage,
	Soldier,
	Knight,
	Agent,
	Dome,
	Bowl,
	Samurai,
	Scientist,
	Pirate,
	Evil,
	Good,
	Neutral,
	Rin,
	Relation,
	General,
	NOTHING
}
