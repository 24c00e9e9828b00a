/*
 * Global slot for the interaction-container controller, which must be assigned before any
 * container Awakes.
 */
namespace Talrafen.WorldManagement
{
    public static class ObjectContainers
    {
        public static IObjectContainerController InteractionContainer { get; set; }
    }
}
