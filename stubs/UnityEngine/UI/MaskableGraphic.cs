// Stand-in for UnityEngine.UI.MaskableGraphic, written for this project from the game's calls.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
