/// <summary>
/// Inventory mode enum with one value, None.
/// </summary>
public enum inventoryMode
{
	None
}
