/*
 * A slot holding one monsterUnit. Draw shows its menu icon or the empty sprite. SelectUnit points
 * the unit screen's back button at the Characters page and handles two tutorial steps. Otherwise
 * it loads inventory avatar sprites and then opens the unit screen, or the fuse page while an
 * ingredient is being chosen.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class UnitSelecting: MonoBehaviour
{
	public monsterUnit unit;
	public Image unitIcon;
	public Sprite emptySprite;
	public int idForInventory;






	public void Draw()
	{
		if (this.unit != null)
		{
			this.unitIcon.sprite = unit.GetMenuIcon();
		}
		else 
		{
			this.unitIcon.sprite = this.emptySprite;
		}
	}

	public void SelectUnit()
	{
		ms_PageController.self.unitScreen.backButton.GetComponent<menScript_switchMenu>().menuToEnable = ms_PageController.self.UIPages.Find(x => x.pageName == "Characters").pageObject;


		#region SPECIAL CASE TUTORIAL
		// Tutorial step for picking a fuse ingredient; clearing SelectingIngredient stops this
		// branch from running twice.
		if (!ConversationManager.TutorialCompleted && ConversationManager.SelectingIngredient)
		{
			menScript_FuseUnits.self.AddIngredient(this.unit);
			this.gameObject.GetComponent<menScript_switchMenu>().menuToEnable = ms_PageController.self.menuPage_FUSE;
			this.gameObject.GetComponent<menScript_switchMenu>().Switch();
			ConversationManager.SelectingIngredient = false;
			ConversationManager.menuFuse = true;
			return;
		}


		// Setting teamManage makes this tutorial step run once.
		if (!ConversationManager.TutorialCompleted && !ConversationManager.teamManage && this.unit != null)
		{
			UnitScreen.UNIT_ID = this.unit.inventoryID;
			this.gameObject.GetComponent<menScript_switchMenu>().menuToEnable = ms_PageController.self.unitNameScreen;
			this.gameObject.GetComponent<menScript_switchMenu>().Switch();
			ConversationManager.teamManage = true;
			return;
		}
		#endregion

			
		

		if (this.unit != null && !string.IsNullOrEmpty(this.unit.Name))
		{
			// Stopping by name first keeps repeated taps from running two loads at once; both
			// calls need the exact method name.
			StopCoroutine("OpenUnitScreenAsync");
			StartCoroutine("OpenUnitScreenAsync");
		}
	}

	IEnumerator OpenUnitScreenAsync()
	{
		// Checks every inventory unit's avatar, not only this one, before the unit screen opens.
		string[] listOfNames = new string[UnitManager.inventoryUnits.Count];
		for( int i = 0; i < listOfNames.Length; i++ )
		{
			listOfNames[i] = UnitManager.inventoryUnits[i].avatar_name;
		}
		LoadAssetBundles.Instance.CheckAssets( listOfNames );

		while( LoadAssetBundles.Instance.isSearchingSprites )
		{
			yield return null;
		}




		UnitScreen.UNIT_ID = this.unit.inventoryID;
		this.gameObject.GetComponent<menScript_switchMenu>().menuToEnable = ms_PageController.self.unitNameScreen;

		// Outside the tutorial branch, choosing an ingredient sends the unit to the fuse page
		// instead of the unit screen.
		if( ConversationManager.SelectingIngredient )
		{
			this.gameObject.GetComponent<menScript_switchMenu>().menuToEnable = ms_PageController.self.menuPage_FUSE;
			menScript_FuseUnits.self.AddIngredient( this.unit );
			ConversationManager.SelectingIngredient = false;
		}

		this.gameObject.GetComponent<menScript_switchMenu>().Switch();
	}

	public void ChangeUnit(monsterUnit SetedUnit)
	{
		this.unit = SetedUnit;
	}

	/// <summary>
	/// Clears the unit and shows the empty sprite, the same icon Draw gives for a null unit.
	/// </summary>
	public void Reset()
	{
		this.unit = null;
		this.unitIcon.sprite = this.emptySprite;
	}
}
