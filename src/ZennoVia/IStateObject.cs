/*
 * Contract for objects that set up their state and react to state changes.
 */
namespace ZennoVia
{
    public interface IStateObject
    {
        void InitState();
        void OnChangeState(State state);
    }
}
