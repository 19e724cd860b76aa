/*
 * Shows a unit's health as a fill bar and text that animate toward a target value. init sets max,
 * current and target health, then runs OptimizedUpdate every 0.1 s to swap in the invulnerability
 * or shield sprites. takeDamage and DoHealthRecover change the shared targetHealth and restart the
 * UpdateHealth coroutine. PrepRecover and AddHealth only add healing to HealValue, which the next
 * DoHealthRecover applies. init must be called before the other methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class battle_HealthBar : MonoBehaviour
{

    public BattleManager BATTLEmanager;

    public float game_maxHealth;
    public float game_currentHealth;

    public Text counter_HealthChange;
    public Text counter_CurrentHealth;

    public Color Alert_Damage;
    public Color Alert_Healing;

    public Image ActualBackground;
    public Image ActualForeground;

    public float HealValue = 0;

    public Sprite HBsprite_norm_back;
    public Sprite HBsprite_norm_fore;

    public Sprite HBsprite_shield_back;
    public Sprite HBsprite_shield_fore;

    public Sprite HBsprite_invincible_back;
    public Sprite HBsprite_invincible_fore;

    ScaleTo anim_scale;

    // Where the running animation ends, so a hit or heal during it adds to what is still to come.
    float targetHealth;

    public void init(float health)
    {
        game_maxHealth = health;
        game_currentHealth = health;
        targetHealth = health;

        counter_HealthChange.enabled = false;
        counter_CurrentHealth.text = ((int)game_currentHealth) + "/" + game_maxHealth;

        InvokeRepeating("OptimizedUpdate", 0, 0.1f);

        if (!ConversationManager.TutorialCompleted)
        {
            // anim_scale is fetched only while the tutorial is unfinished, which is also the only
            // case in which OptimizedUpdate uses it.
            anim_scale = GetComponent<ScaleTo>();
        }
    }

    public void takeDamage(float dmg)
    {
        // While invulnerability is active the hit is ignored entirely, and the target does not
        // change.
        if (BATTLEmanager.skillActive_Invulnerability > 0)
        {
            return;
        }

        // The running animation is restarted from the health shown right now toward the new
        // target, which starts from where the last one was heading.
        StopAllCoroutines();
        gameObject.SetActive(true);
        // Damage is taken from the pending target, not the value shown: at max 100 with a target
        // of 80, a hit of 30 gives 50. The floor of -99999 lets the target go below zero.
        targetHealth = Mathf.Clamp(targetHealth - dmg, -99999, game_maxHealth);
        StartCoroutine(UpdateHealth(targetHealth));
    }

    public IEnumerator UpdateHealth(float value)
    {
        float Perc = 0;
        float Duration = 0.75f;

        while (Perc < Duration && game_currentHealth > 0)
        {
            Perc += Time.deltaTime;
            // Lerps from the current value with a growing fraction, so each frame closes more of
            // the remaining gap; the value is reached when Perc reaches Duration.
            game_currentHealth = Mathf.Lerp(game_currentHealth, value, Perc / Duration);

            ActualForeground.fillAmount = game_currentHealth / game_maxHealth;
            counter_CurrentHealth.text = ((int)game_currentHealth) + "/" + ((int)game_maxHealth);
            yield return null;
        }
    }

    public void DoHealthRecover()
    {
        StopAllCoroutines();

        if (BATTLEmanager.skillActive_LifeRestoration)
        {
            // Life restoration adds 5% of max health to the pending heal, for example 5 at max
            // 100, and the heal branch below then applies it.
            AddHealth(game_maxHealth * 0.05f);
        }

        if (HealValue > 0)
        {
            StopAllCoroutines();
            gameObject.SetActive(true);
            // Healing also builds on the pending target and is capped at max: a target of 90 plus
            // 20 gives 100.
            targetHealth = Mathf.Clamp(targetHealth + HealValue, 0, game_maxHealth);
            StartCoroutine(UpdateHealth(targetHealth));
            HealValue = 0;
            counter_HealthChange.enabled = false;
        }
        else if (game_currentHealth != targetHealth)
        {
            // With nothing to heal, a damage animation stopped above runs on to its target.
            StartCoroutine(UpdateHealth(targetHealth));
        }
    }

    public void PrepRecover(float multiplier)
    {       
        // Adds 5% of max health per unit of multiplier, truncated: max 250 and multiplier 3 give
        // (int)37.5, which is 37.
        HealValue += (int)(game_maxHealth * (multiplier * 0.05f));
        counter_HealthChange.enabled = true;
        counter_HealthChange.text = "+" + HealValue;
        counter_HealthChange.color = Alert_Healing;
    }

    public void AddHealth(float value)
    {
        HealValue += value;
        counter_HealthChange.enabled = true;
        counter_HealthChange.text = "+" + HealValue;
        counter_HealthChange.color = Alert_Healing;
    }

    void OptimizedUpdate()
    {
        if (BATTLEmanager.skillActive_Invulnerability > 0)
        {
            ActualBackground.sprite = HBsprite_invincible_back;
            ActualForeground.sprite = HBsprite_invincible_fore;
        }
        else if (BATTLEmanager.skillActive_RoyalGuard > 0)
        {
            ActualBackground.sprite = HBsprite_shield_back;
            ActualForeground.sprite = HBsprite_shield_fore;
        }
        else
        {
            ActualBackground.sprite = HBsprite_norm_back;
            ActualForeground.sprite = HBsprite_norm_fore;
        }

        if (!ConversationManager.TutorialCompleted)
        {
            if (ConversationManager.ShowHP)
			{
                anim_scale.enabled = true;
            }
			else
			{
                anim_scale.enabled = false;
            }
        }
    }

}
