// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
using System;

namespace DG.Tweening
{
    /// <summary>Maps a linear progress 0..1 to the eased progress (0 at 0, 1 at 1; Back curves overshoot).</summary>
    internal static class EaseCurves
    {
        private const float BackOvershoot = 1.70158f;

        public static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(p * Math.PI / 2.0);
                case Ease.OutSine:
                    return (float)Math.Sin(p * Math.PI / 2.0);
                case Ease.InOutSine:
                    return -((float)Math.Cos(Math.PI * p) - 1f) / 2f;
                case Ease.InQuad:
                    return p * p;
                case Ease.Unset:
                case Ease.OutQuad:
                    return 1f - (1f - p) * (1f - p);
                case Ease.InOutQuad:
                    return p < 0.5f ? 2f * p * p : 1f - (-2f * p + 2f) * (-2f * p + 2f) / 2f;
                case Ease.InCubic:
                    return p * p * p;
                case Ease.OutCubic:
                {
                    float q = 1f - p;
                    return 1f - q * q * q;
                }
                case Ease.InOutCubic:
                {
                    if (p < 0.5f)
                        return 4f * p * p * p;
                    float q = -2f * p + 2f;
                    return 1f - q * q * q / 2f;
                }
                case Ease.InBack:
                    return (BackOvershoot + 1f) * p * p * p - BackOvershoot * p * p;
                case Ease.OutBack:
                {
                    float q = p - 1f;
                    return 1f + (BackOvershoot + 1f) * q * q * q + BackOvershoot * q * q;
                }
                case Ease.InOutBack:
                {
                    float c = BackOvershoot * 1.525f;
                    if (p < 0.5f)
                        return (2f * p) * (2f * p) * ((c + 1f) * 2f * p - c) / 2f;
                    float q = 2f * p - 2f;
                    return (q * q * ((c + 1f) * q + c) + 2f) / 2f;
                }
                default:
                    return p;
            }
        }
    }
}
