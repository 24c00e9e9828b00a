// Stand-in for UnityEngine.StateMachineBehaviour, written for this project from the game's calls: attached to
// an animator state (stand-in: Animator.AddState), told when the animator enters that state.
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
