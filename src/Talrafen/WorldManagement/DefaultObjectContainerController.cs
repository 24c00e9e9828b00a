/*
 * Forwards Add, Remove and Clear to the most recently registered container, and drops them
 * silently while no container is registered.
 */
namespace Talrafen.WorldManagement
{
    public class DefaultObjectContainerController : IObjectContainerController
    {
        private IObjectContainer _objectContainer;

        public void Register(IObjectContainer objectContainer)
        {
            _objectContainer = objectContainer;
        }

        public void Add(UnityEngine.Transform o)
        {
            _objectContainer?.Add(o);
        }

        public void Clear()
        {
            _objectContainer?.Clear();
        }

        public void Remove(UnityEngine.Transform o)
        {
            _objectContainer?.Remove(o);
        }

        public void Unregister(IObjectContainer objectContainer)
        {
            // Only the container currently held can clear the slot, so an unregister from a
            // replaced container leaves the newer one registered.
            if (_objectContainer == objectContainer)
            {
                _objectContainer = null;
            }
        }
    }
}
