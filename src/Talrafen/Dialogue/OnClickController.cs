using NodeCanvas.Framework;

namespace Talrafen.Dialogue
{
    /// <summary>
    /// Holds a tree that runs before a click or an arrival goes on.
    /// </summary>
    public class OnClickController : GraphOwner<Tree>
    {
    }
}
