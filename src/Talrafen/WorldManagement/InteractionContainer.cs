/*
 * Registers itself with the shared interaction controller on Awake and holds transforms by
 * parenting them under its own transform.
 */
namespace Talrafen.WorldManagement
{
    public class InteractionContainer : UnityEngine.MonoBehaviour, IObjectContainer
    {
        private void Awake()
        {
            ObjectContainers.InteractionContainer.Register(this);
        }

        public void Add(UnityEngine.Transform o)
        {
            o.SetParent(transform);
        }

        public void Clear()
        {
            // Walks the children from the last one down, because detaching a child shifts the
            // indices of the children after it.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                transform.GetChild(i).SetParent(null);
            }
        }

        public void Remove(UnityEngine.Transform o)
        {
            o.SetParent(null);
        }
    }
}
