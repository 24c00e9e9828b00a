/*
 * Plays a configured clip through the AudioSource on the animator's own object whenever the state
 * is entered.
 */
using UnityEngine;

public class PlaySound : StateMachineBehaviour
{
    [SerializeField]
    private AudioClip _clip;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var source = animator.GetComponent<AudioSource>();
        // If the animator's object has no AudioSource, this logs a warning and plays nothing.
        if (source == null)
        {
            Debug.LogWarning("Animator " + animator.name + " does not have an AudioSource component.");
            return;
        }

        source.clip = _clip;
        source.Play();
    }
}
