// Stand-in for DOTween (DG.Tweening.Core), written for this project from the game's calls.
namespace DG.Tweening.Core
{
    /// <summary>Reads the current value of a tweened property.</summary>
    public delegate T DOGetter<out T>();
}
