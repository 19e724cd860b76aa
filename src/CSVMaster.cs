/*
 * Plain serializable record with one field per column of a master's CSV row: numeric stats, then
 * text columns.
 */
using UnityEngine;

[System.Serializable]
public class CSVMaster
{
	public int iD;
	public int level;
	public int maxLevel;
	public int priceCoins;
	public int priceDiamonds;
	public int atk_bonus;
	public int hit_bonus;

	public string name;
	public string gameIconName;
	public string menuIconName;
	public string skill;
	public string sex;
	public string type;
}
