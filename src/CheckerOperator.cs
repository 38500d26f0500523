/// <summary>
/// Four comparison operators numbered zero to three: equality, non-equality, greater, less.
/// </summary>
public enum CheckerOperator
{
	Equality,
	NonEquality,
	Greater,
	Less
}
