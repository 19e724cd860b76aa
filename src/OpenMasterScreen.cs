/*
 * Opens the master panel through menScript_switchMenu once the tutorial is done, and marks the
 * panel as showing the current master.
 */
using UnityEngine;

public class OpenMasterScreen : MonoBehaviour {

	public GameObject screen;
	
	public void OpenScreen ()
    {
		if(!ConversationManager.TutorialCompleted) { return; }

        screen.GetComponent<ms_master_panel>().isCurrentMaster = true;
		GetComponent<menScript_switchMenu>().menuToEnable = screen;
		GetComponent<menScript_switchMenu>().Switch();
	}

}
