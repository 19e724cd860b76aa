/*
 * Drives one shop slot for the master whose iD is masterID. UseMaster makes it current, updates
 * the logo, saves the profile and returns to the previous page. BuyMaster checks coins, then
 * diamonds, and opens a popup if the player is short. Otherwise it pays, marks the master earned,
 * swaps the buttons and saves. ShowMasterInfo opens the shared info panel. Each looks up the
 * master in MastersDataBase by masterID.
 */
using UnityEngine;
using UnityEngine.UI;

public class MasterUIShop : MonoBehaviour 
{
	public Image MasterImage;
	public Image MasterTypeIcon;
	public GameObject ButtonUse;
	public GameObject ButtonBuy;
	public Text AttBonusValue;
	public Text HPBonusValue;
	public Text SkillNameValue;
	public Text DiamondValues;
	public Text CoinsValues;

	public int masterID;

	[HideInInspector]
	public ms_master_panel m_MasterPanel;

	public void UseMaster()
	{
		MastersManager.Instance.currentMaster = MastersManager.Instance.MastersDataBase.Find(
			master => master.iD == masterID );

		MastersManager.Instance.currentMasterImageLogo.sprite = 
			MastersManager.Instance.currentMaster.MenuIcon;

		DatabaseManager.self.UpdateUserProfile();

		#region AUX. OBJECT TO SWITCH MENUS
		menScript_switchMenu menuSwitcher = 
			this.transform.GetComponent<menScript_switchMenu>();

			// Goes back to the page recorded as previous for the current page.
			menuSwitcher.menuToEnable = ms_PageController.self.currentPage.previousLocalPage;
		menuSwitcher.Switch();
		#endregion
	}

	public void BuyMaster()
	{
		Master bought_master = MastersManager.Instance.MastersDataBase.Find(
			master => master.iD == masterID );

		// Coins are checked first. With a price of 500 coins and 10 diamonds, holding 400 coins
		// and 0 diamonds, only the "Coins" popup shows.
		if( GlobalVals.CoinsFound < bought_master.priceCoins )
		{
			ShowPopup( "Coins" );
			return;
		}
		else if( GlobalVals.Diamonds < bought_master.priceDiamonds )
		{
			ShowPopup( "BuyGems" );
			return;
		}
		

		if( 
			GlobalVals.CoinsFound >= bought_master.priceCoins &&
			GlobalVals.Diamonds >= bought_master.priceDiamonds )
		{
			// Added to the earned list before UpdateUserProfile, so the save includes it in
			// SaveData_EarnedMasters.
			MastersManager.SaveData_EarnedMasters.Add(bought_master.iD);

			GlobalVals.CoinsFound -= bought_master.priceCoins;
			GlobalVals.Diamonds -= bought_master.priceDiamonds;

			bought_master.wasBought = true;

			ButtonUse.SetActive(true);
			ButtonBuy.SetActive(false);

			DiamondValues.gameObject.SetActive(false);
			CoinsValues.gameObject.SetActive(false);

			DatabaseManager.self.UpdateUserProfile();
		}
	}

	/// <summary>
	/// Hides the "ChangeMaster" page and shows the page whose name is given, through the switcher
	/// on the page controller.
	/// </summary>
	private void ShowPopup(string popupName)
	{
		#region AUX. OBJECT TO SWITCH MENUS
		menScript_switchMenu menuSwitcher = 
			ms_PageController.self.gameObject.GetComponent<menScript_switchMenu>();

		menuSwitcher.menuToDisable = ms_PageController.self.UIPages.Find(
			page => page.pageName == "ChangeMaster" 
			).pageObject;

		menuSwitcher.menuToEnable = ms_PageController.self.UIPages.Find(
			page => page.pageName == popupName 
			).pageObject;

		menuSwitcher.Switch();
		#endregion
	}

	public void ShowMasterInfo()
	{
		Master current_slot_master = MastersManager.Instance.MastersDataBase.Find(
			master => master.iD == masterID 
		);

		// False because this panel shows a shop slot's master rather than the current one.
		m_MasterPanel.isCurrentMaster = false;
		m_MasterPanel.m_MasterToShow = current_slot_master;
		m_MasterPanel.gameObject.SetActive( true );
	}
}
