// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
namespace DG.Tweening
{
    /// <summary>DOTween's static entry point.</summary>
    public static class DOTween
    {
        /// <summary>Creates an empty sequence that starts playing in the next frame.</summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
