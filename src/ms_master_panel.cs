/*
 * On every enable, shows a master's icon and name; with isCurrentMaster set, it first swaps in
 * MastersManager's current master.
 */
using UnityEngine;
using UnityEngine.UI;

public class ms_master_panel : MonoBehaviour
{
    public bool isCurrentMaster;
    public Master m_MasterToShow;
    public Image masterImage;
    public Text masterName;

    void OnEnable()
    {
        if (isCurrentMaster)
            m_MasterToShow = MastersManager.Instance.currentMaster;

        masterImage.sprite = m_MasterToShow.GameIcon;
        masterName.text = m_MasterToShow.name;
    }
}
