/*
 * Drains mana from the target's Mana component, either as a percentage of its current mana per
 * call or as a fixed rate scaled by frame time.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/Consume Mana")]
public class ConsumeManaAction : Action
{

    public float quantity;
    public bool isPercentage;
    

    public override void Act(FiniteStateMachine fsm)
    {
        if (fsm.target != null) {
            if (fsm.target.TryGetComponent<Mana>(out Mana manaScript)) {
                if (manaScript.mana > 0) {
                    float finalQuantity = 0;
                    if (isPercentage) {
                        // Example: quantity 10 with 50 mana drains 5, so repeated calls shrink the
                        // amount geometrically.
                        finalQuantity = manaScript.mana * (quantity / 100);
                    }
                    else {
                        // Example: quantity 20 at 0.02 s frames drains 0.4 per frame.
                        finalQuantity = quantity * Time.deltaTime;
                    }
                    manaScript.Consume(finalQuantity);
                }
            }
        }
    }
}
