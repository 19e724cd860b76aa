/// <summary>
/// Gem types: None plus five elements, Fire, Water, Earth, Darkness and Light.
/// </summary>
public enum gemType
{
	None,
	Fire,
	Water,
	Earth,
	Darkness,
	Light
}
