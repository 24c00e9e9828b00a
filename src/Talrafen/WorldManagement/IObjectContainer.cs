/*
 * Accepts transforms to hold, releases one of them, or releases them all.
 */
namespace Talrafen.WorldManagement
{
    public interface IObjectContainer
    {
        void Add(UnityEngine.Transform o);
        void Remove(UnityEngine.Transform o);
        void Clear();
    }
}
