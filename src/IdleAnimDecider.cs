/*
 * Picks a random idle variant each time the state is entered and writes it to an integer animator
 * parameter.
 */
using UnityEngine;

public class IdleAnimDecider : StateMachineBehaviour
{
    [SerializeField]
    private string _parameterName = "IdleAnim";
    [SerializeField]
    private int _numberOfAnimations = 3;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The integer overload of Range excludes its upper bound, so a count of 3 yields 0, 1 or
        // 2.
        var index = UnityEngine.Random.Range(0, _numberOfAnimations);
        animator.SetInteger(_parameterName, index);
    }
}
