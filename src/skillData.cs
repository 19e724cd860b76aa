/// <summary>
/// One row of the unit&masterSkills table, as text and numbers. MastersManager turns it into a Skill.
/// </summary>
public class skillData
{
	public int skillID;
	public string skill_icon;
	public string skill_name;
	public string skill_description;
	public string LeaderSkill;
	public string TeamRaceAffected;
	public string TeamTypeAffected;
	public string EnemyTypeAffected;
	public string TargetAllEnemies;
	public int AttacksNumber;
	public int Cooldown;
	public int Team_BonusDamage;
	public int Team_BonusHP;
	public int HealingPerTurn;
	public int DiamondsPerTurn;
}
