/*
 * Fills a mission row from battleData: the boss icon comes from the first bossID parsed as a unit
 * ID, plus the battle name; the button sets phase 1 before ProcessButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoLabel : MonoBehaviour 
{
	public Button selectBattle;
	public Image bossIcon;
	public Text missionName;

	[HideInInspector]
	public battleData myBattleData;

	public void Init( battleData bd, ms_Missions missions, ms_MissionButton btn  )
	{
		myBattleData = bd;

		int[] monsterIDsArr = GlobalVals.stringArrToIntArr( bd.bossID );

		this.bossIcon.sprite = UnitManager.Instance.AllUnits.Find( unit => unit.unitID == int.Parse( bd.bossID[0] ) ).GetMenuIcon();


	
		this.missionName.text = bd.battleName;



		if( this.selectBattle != null )
		{
			this.selectBattle.onClick.AddListener(() => {
				
				missions.phase = 1;

				missions.ProcessButton(btn);

			});
		}

	}
}
