/*
 * Regenerates mana at regenRate per second toward maxMana and reports each change through
 * onManaUpdated. Consume subtracts the cost at once; the next Update clamps mana into the range 0
 * to maxMana.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class Mana : MonoBehaviour
{
    //Barra de mana
    public float mana = 100;
    public float maxMana = 100;
    [SerializeField] private float regenRate;
    public bool instaRegen;

    //delegates
    public UnityEvent<float> onManaUpdated;

    // Update is called once per frame
    void Update()
    {
        if (mana < maxMana)
        {
            // The event reports the full step even when the clamp below trims it, e.g. mana 99.5
            // with a step of 1 reports 1 but keeps 0.5.
            float manaReg = regenRate * Time.deltaTime;
            mana += manaReg;
            onManaUpdated.Invoke(manaReg);
        }

        if(mana > maxMana) mana = maxMana;
        if(mana < 0) mana = 0;

        // instaRegen overrides the steps above and refills to the maximum every frame.
        if (instaRegen) mana = maxMana;
    }

    public void Consume(float cost)
    {
        mana -= cost;

        onManaUpdated.Invoke(-cost);
    }
}
