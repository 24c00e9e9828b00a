/*
 * Declares the hooks a state receives when StateManager switches to or away from it.
 */
namespace Talrafen.State
{
    public interface State
    {
        public void OnEnter(State previousState);
        public void OnExit();
    }
}
