using NodeCanvas.Framework;

namespace Talrafen.Dialogue
{
    /// <summary>
    /// Holds the dialogue tree of an interaction.
    /// </summary>
    public class TreeController : GraphOwner<Tree>
    {
    }
}
