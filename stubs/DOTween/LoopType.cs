// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
namespace DG.Tweening
{
    /// <summary>How a looping tween starts its next cycle.</summary>
    public enum LoopType
    {
        /// <summary>Each cycle starts again from the start value.</summary>
        Restart,
        /// <summary>Cycles alternate forwards and backwards.</summary>
        Yoyo
    }
}
