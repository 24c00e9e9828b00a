/*
 * Routes add, remove and clear calls to a container that registers and unregisters itself through
 * it.
 */
namespace Talrafen.WorldManagement
{
    public interface IObjectContainerController
    {
        void Register(IObjectContainer objectContainer);
        void Add(UnityEngine.Transform o);
        void Remove(UnityEngine.Transform o);
        void Clear();
        void Unregister(IObjectContainer objectContainer);
    }
}
