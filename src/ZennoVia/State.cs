/*
 * Base for states driven by StateManager, which calls Exit and Enter on a switch and Execute each
 * frame.
 */
using UnityEngine;

namespace ZennoVia
{
  public abstract class State : MonoBehaviour
  {
    /// <summary>
    /// Subclasses set this; StateManager and ReturnState match states by it.
    /// </summary>
    protected EnumList.STATE_TYPE stateType;

    public EnumList.STATE_TYPE StateType { get { return stateType; } }

    public abstract void Enter();
    public abstract void Execute();
    public abstract void Exit();
  }
}
