/// <summary>
/// Eight condition kinds numbered zero to seven, from Field to NotNull.
/// </summary>
public enum ConditionType
{
	Field = 0,
	Int,
	Float,
	Bool,
	String,
	ObjectInArray,
	Component,
	NotNull
}
