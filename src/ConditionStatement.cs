/// <summary>
/// Six comparison operators, including the inclusive MoreOrEqual and LessOrEqual forms.
/// </summary>
public enum ConditionStatement
{
	Equal,
	NotEqual,
	More,
	Less,
	MoreOrEqual,
	LessOrEqual
}
