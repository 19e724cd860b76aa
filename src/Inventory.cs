/// <summary>
/// Saved entry of one owned unit, keyed by its inventory id.
/// </summary>
public class Inventory : PropertyBag
{
	public int ID;
}
