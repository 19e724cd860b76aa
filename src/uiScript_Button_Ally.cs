using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ally slot: a made-up user with a random fake name whose leader is the given master.
/// </summary>
public class uiScript_Button_Ally : MonoBehaviour
{
    public User user;
    public Text userName;
    public Image masterIcon;

    public void init(Master master)
    {
        string name = GlobalVals.FakeUsernames[Random.Range(0, GlobalVals.FakeUsernames.Length)];

        user = new User();
        user.AddProperty("Name", name);
        user.AddProperty("Leader", master.iD);

        userName.text = name;
        masterIcon.sprite = master.MenuIcon;
        gameObject.SetActive(true);
    }
}
