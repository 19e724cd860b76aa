/// <summary>
/// Carries a mission label's chapter, table row index and parsed row for ProcessButton.
/// </summary>
public class ms_MissionButton
{
    public int chapter;
    public int mission;
    public battleData battleData;
}
