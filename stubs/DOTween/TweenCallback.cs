// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
namespace DG.Tweening
{
    /// <summary>Callback used by tweens (OnComplete, AppendCallback, DOVirtual.DelayedCall).</summary>
    public delegate void TweenCallback();
}
