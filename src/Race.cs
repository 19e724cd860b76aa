/// <summary>
/// Unit races, with None as the first value.
/// </summary>
public enum Race
{
	None,
	Beast,
	Dragon
}
