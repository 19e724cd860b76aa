/*
 * Shows a combo count on a text label by activating its object, and Disable hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class comboScript : MonoBehaviour {

    public Text UIL_comboText;
    public ParticleSystem pEffect;
    public ScaleTo anm_scale;
    public MoveTo exit;

    public void Show(int count)
    {
        gameObject.SetActive(true);
        UIL_comboText.text = count + " COMBO!!";
        // A count of 1 plays the particle effect, including its children; any other count enables
        // anm_scale instead.
        if (count==1)
        {
            pEffect.Play(true);
        }
        else
        {
            anm_scale.enabled = true;
        }
        
    }

    public void Disable()
    {
        gameObject.SetActive(false);//被隱藏了就無法啟動Coroutine
    }
}
