/*
 * Keeps a list of State components and one current state, running its Execute every frame. States
 * are registered with AddState and looked up by type; ChangeState records the outgoing state as
 * before state, exits it and enters the new one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZennoVia
{
  public class StateManager : MonoBehaviour
  {
    private List<State> stateList;

    [SerializeField]
    private State currentState;
    private EnumList.STATE_TYPE currentStateType;
    private State beforeState;
    private EnumList.STATE_TYPE beforeStateType;

    public State CurrentState { get { return currentState; } }
    public EnumList.STATE_TYPE CurrentStateType { get { return currentStateType; } }
    public State BeforeState { get { return beforeState; } }
    public EnumList.STATE_TYPE BeforeStateType { get { return beforeStateType; } }

    public StateManager()
    {
      stateList = new List<State>();
    }


    /// <summary>
    /// The first state added becomes current without Enter being called; later states are only
    /// listed.
    /// </summary>
    public void AddState(State state)
    {
      if(stateList.Count == 0)
      {
        stateList.Add(state);
        currentState = state;
        currentStateType = state.StateType;
      }
      else
      {
        stateList.Add(state);
      }
    }

    /// <summary>
    /// Removes only the first state of that type and returns at once, so the loop does not continue
    /// over the changed list.
    /// </summary>
    public void RemoveState(EnumList.STATE_TYPE type)
    {
      foreach(State state in stateList)
      {
        if(state.StateType == type)
        {
          stateList.Remove(state);
          return;
        }
      }
    }

    /// <summary>
    /// When states are already listed, Exit on the old state runs before Enter on the new one. The
    /// new state is not added to the list, so ReturnState cannot find it unless it was added
    /// before.
    /// </summary>
    public void ChangeState(State state)
    {
      if(stateList.Count == 0)
      {
        stateList.Add(state);
        currentState = state;
        currentStateType = state.StateType;
      }
      else
      {
        beforeState = currentState;
        beforeStateType = currentState.StateType;
        beforeState.Exit();

        currentState = state;
        currentStateType = state.StateType;
        currentState.Enter();
      }
    }

    /// <summary>
    /// Compares the number with each state's type cast to int and returns the first match, or null
    /// when none matches.
    /// </summary>
    public State ReturnState(int stateNum)
    {
      foreach(State state in stateList)
      {
        if(stateNum == (int)state.StateType)
        {
          return state;
        }
      }

      return null;
    }

    void Update()
    {
      // Unity's object test is false for a destroyed state as well as null, so Execute stops once
      // the current state is destroyed.
      if(currentState)
      {
        currentState.Execute();
      }
    }
  }
}
