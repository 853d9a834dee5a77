/*
 * Updates the health and mana bars from the Health and Mana components and, at low health, a
 * camera effect's intensity.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Health health;
    public Mana mana;
    public CameraEffect cameraEffect;

    public Image healthBar;
    public Image manaBar;

    public void OnHealthUpdated(float v)
    {
        float normalizedHealth = health.hp / health.totalHealth;
        healthBar.fillAmount = normalizedHealth;
        // A fill of 0.25 gives a colour three quarters of the way toward red.
        healthBar.color = Color.Lerp(Color.red, Color.white, healthBar.fillAmount);
        if (cameraEffect != null)
        {
            if (health.hp <= criticalHealth)
            {
                // With criticalHealth 50, hp 25 gives intensity 0.5 and hp 0 gives 1.
                cameraEffect.material.SetFloat("_Intensity", 1 - (health.hp / criticalHealth));
            }
            else if (cameraEffect.material.GetFloat("_Intensity") != 0)
                cameraEffect.material.SetFloat("_Intensity", 0);
        }
    }
    public void OnManaUpdated(float v)
    {
        manaBar.fillAmount = mana.mana / mana.maxMana;
    }
    public float criticalHealth = 50;
}
