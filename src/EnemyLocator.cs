/*
 * Sets an enemy's health bar fill from a given value and destroys the bar's object when asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyLocator : MonoBehaviour
{
    public Image Health_Bar;

    public void updateBarValue(float value)
    {
        Health_Bar.fillAmount = value;
    }

    public void DestroyHealthBar()
    {
        Destroy(Health_Bar.gameObject);
    }
}
