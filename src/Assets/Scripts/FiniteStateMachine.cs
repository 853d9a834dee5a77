/*
 * Runs a data-driven state machine. Each frame it tests the current State's transitions. Either
 * the highest-weight triggered transition fires its exit, transition and entry actions, or the
 * state's own actions run. DictionariesFSM gives each machine keyed stores of floats, components,
 * positions and booleans. Action and condition assets use these stores for per-owner timers,
 * cooldowns, cached components and flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionariesFSM<T>
{
    private Dictionary<string, T> dictionary;

    public DictionariesFSM() 
    {
        dictionary = new Dictionary<string, T>();
    }

    /// <summary>
    /// A missing key returns defaultValue instead of throwing. A stored value equal to the default
    /// therefore looks the same as an absent one, which is why callers check HasKey first.
    /// </summary>
    public T GetValue(string key, T defaultValue = default)
    {
        if (!dictionary.TryGetValue(key, out T toReturn))
        {
            toReturn = defaultValue;
        }
        return toReturn;
    }

    public bool HasKey(string key)
    {
        return dictionary.ContainsKey(key);
    }

    public void SetValue(string key, T value)
    {
        if (!HasKey(key))
        {
            dictionary.Add(key, value);
            return;
        }
        dictionary[key] = value;
    }
    
    public void DeleteKey(string key) {
        if (HasKey(key)) {
            dictionary.Remove(key);
        }
    }

    public void ClearDictionary() {
        dictionary.Clear();
    }
} //dictionariesFSM

//Main script that executes the finite state machine
public class FiniteStateMachine : MonoBehaviour
{
    public State initialState;
    /// <summary>
    /// Set from initialState in Awake.
    /// </summary>
    public State currentState;

    public Transform target;

    public AnimationController animationController;

    private NavMeshAgentController agent;
    [HideInInspector] public Rigidbody rb;
    public DictionariesFSM<float> floatDictionary;
    public DictionariesFSM<MonoBehaviour> monoDictionary;
    public DictionariesFSM<Vector3> positionsDictionary;
    public DictionariesFSM<bool> booleanDictionary;

    /// <summary>
    /// The stores are built in Awake, so actions running from Update always find them.
    /// </summary>
    private void Awake()
    {
        agent = GetComponent<NavMeshAgentController>();
        currentState = initialState;
        floatDictionary = new DictionariesFSM<float>();
        monoDictionary = new DictionariesFSM<MonoBehaviour>();
        positionsDictionary = new DictionariesFSM<Vector3>();
        booleanDictionary = new DictionariesFSM<bool>();
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (currentState != null)
        {
            
            Transition transition = null;

            // Every transition is tested each frame, so side-effecting conditions such as timer
            // resets run even when another transition wins.
            foreach (var t in currentState.GetTransitions())
            {
                // Consider if any transition is triggered and has a higher weight
                if (t.IsTriggered(this))
                {
                    // Ties keep the earliest in array order. For example, weights 2, 5, 5 pick the
                    // first 5.
                    if (!transition)
                    {
                        transition = t;
                    }
                    else if (t.weight > transition.weight)
                    {
                        transition = t;
                    }
                }
            }
            // Actions are collected first and run after currentState has switched.
            List<Action> availableActions = new List<Action>();
            if (transition)
            {
                // A transition back to the same state still runs its exit and entry actions, and
                // goalState must be set.
                State goalState = transition.GetTargetState();
                // On the frame a transition fires, the new state's regular actions don't run; they
                // start on the next Update.
                availableActions.Add(currentState.GetExitAction());
                availableActions.Add(transition.action);
                availableActions.Add(goalState.GetEntryAction());

                currentState = goalState;
            }
            else
            {
                foreach (var stateAction in currentState.GetStateActions())
                {
                    availableActions.Add(stateAction);
                }
            }
            foreach (var action in availableActions)
            {
                // Skips empty exit, transition or entry slots.
                if (action)
                {
                    action.Act(this);
                }
            }
        }
    }
    public NavMeshAgentController GetAgent()
    {
        return agent;
    }
}
