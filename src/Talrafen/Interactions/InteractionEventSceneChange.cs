/*
 * Sends the player to another scene. After the base chain of global logic and dialogue, it records
 * the target hotspot id for that scene, loads the scene and plays a one-shot clip.
 */
using UnityEngine;
using Talrafen.Navigation;
using Talrafen.SceneManagement;

namespace Talrafen.Interactions
{
public class InteractionEventSceneChange : AbstractInteractionEventMoveable
{
    [SerializeField] 
    private SceneIndex _scene;

    [SerializeField]
    private HotspotID _hotspotId;

    [SerializeField]
    private AudioClip _clip;

    public SceneIndex Scene { get { return _scene; } }
    public HotspotID HotspotID { get { return _hotspotId; } }
    public override bool IsSaveLocation { get { return false; } }

    protected override void OnProceedToEnter(bool isBackwards, IHotspot previousHotspot)
    {
        // The id is stored before LoadScene is called.
        EntryHotspot.SetId(_hotspotId);
        SceneManagement.SceneManagement.LoadScene(_scene);
        SoundPlayer.PlayOneShot(_clip);
    }
}
}
