// Stand-in for UnityEngine.UI.RawImage, written for this project from the game's calls.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture m_Texture;

        public Texture texture
        {
            get => m_Texture;
            set => m_Texture = value;
        }
    }
}
