/*
 * At Awake, sets the icon of the HotspotClickPoint on the same object from the UiRepresentation
 * that the InteractionTypes asset holds for the chosen type.
 */
using UnityEngine;
using Talrafen.Navigation;

namespace Talrafen.Interactions
{
[RequireComponent(typeof(HotspotClickPoint))]
public class InteractionClickPointType : MonoBehaviour
{
    public InteractionTypes.Types type;
    [SerializeField]
    private InteractionTypes _interactionTypes;
    
    private void Awake()
    {
        GetComponent<HotspotClickPoint>().SetIcon(_interactionTypes.Get(type).uiRepresentation);
    }
}
}
