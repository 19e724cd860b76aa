/*
 * Serializable skill data: id, icon and texts, leader flag, affected race and gem types,
 * targeting, attack count, cooldown and per-turn team bonuses.
 */
using UnityEngine;

[System.Serializable]
public class Skill
{
	public int skillID;
	public Sprite skill_icon;
	public string skill_name;
	public string skill_description;
	public bool LeaderSkill;
	public Race TeamRaceAffected;
	public gemType TeamTypeAffected;
	public gemType EnemyTypeAffected;
	public bool TargetAllEnemies;
	public int AttacksNumber;
	public int Cooldown;
	public int Team_BonusDamage;
	public int Team_BonusHP;
	public int HealingPerTurn;
	public int DiamondsPerTurn;
}
