/*
 * Flees the target by sending the agent to the waypoint farthest from it. The choice is kept in
 * the 'wp' position entry and an 'escaping' flag in the machine's stores.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Finite State Machine/Action/RunAway")]
public class RunAwayAction : Action
{
    [SerializeField] float maxDistance;
    public override void Act(FiniteStateMachine fsm)
    {
        if (!fsm.positionsDictionary.HasKey("wp")) {
            // Seeds the choice with the first waypoint, so the agent needs at least one.
            fsm.positionsDictionary.SetValue("wp", fsm.GetAgent().waypoints[0].transform.position);
        }

        if (!fsm.booleanDictionary.HasKey("escaping")) {
            fsm.booleanDictionary.SetValue("escaping", false);
        }

        // Recomputes when the target is within maxDistance or no escape is under way; otherwise
        // the current destination stands.
        if (Vector3.Distance(fsm.transform.position, fsm.target.transform.position) < maxDistance || !fsm.booleanDictionary.GetValue("escaping", false)) {
            foreach (Waypoint w in fsm.GetAgent().waypoints) {
                Debug.Log("Recalculating");
                // The stored point changes only for a strictly farther waypoint, and the search
                // starts from the previous choice.
                if (Vector3.Distance(fsm.target.transform.position, w.transform.position) > Vector3.Distance(fsm.target.transform.position, fsm.positionsDictionary.GetValue("wp", new Vector3()))) {
                    fsm.positionsDictionary.SetValue("wp", w.transform.position);
                }
            }
            fsm.GetAgent().SetDestination(fsm.positionsDictionary.GetValue("wp", new Vector3()));
            fsm.booleanDictionary.SetValue("escaping", true);
        }
    }
}
