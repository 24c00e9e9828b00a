// Stand-in for DOTween (DG.Tweening.Core), written for this project from the game's calls.
namespace DG.Tweening.Core
{
    /// <summary>Writes a new value to a tweened property.</summary>
    public delegate void DOSetter<in T>(T pNewValue);
}
