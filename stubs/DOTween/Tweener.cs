// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
namespace DG.Tweening
{
    /// <summary>A tween that animates one value from its start to its end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(Ease.OutQuad)
        {
            this.target = target;
            this.duration = duration;
        }
    }
}
