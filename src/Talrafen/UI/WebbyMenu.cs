using Talrafen.Navigation;

namespace Talrafen.UI
{
    /// <summary>
    /// The in-game menu opened by the WebbyMenuButton.
    /// </summary>
    public class WebbyMenu : ModalCanvas
    {
    }
}
