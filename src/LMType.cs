/// <summary>
/// Four values numbered zero to three: Land, Water, Hover and Fly.
/// </summary>
public enum LMType
{
	Land,
	Water,
    Hover,
    Fly
}
