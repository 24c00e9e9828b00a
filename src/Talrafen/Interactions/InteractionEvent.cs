/*
 * Base for handlers that a Hotspot on the same object calls. Awake registers the handler with that
 * Hotspot and looks for an optional OnClickHandler among the children, inactive ones included.
 */
using UnityEngine;
using Talrafen.Navigation;

namespace Talrafen.Interactions
{
[RequireComponent(typeof(Hotspot))]
public abstract class InteractionEvent : MonoBehaviour, HotspotHandler
{
    public abstract bool SkipMoveTo { get; }

    public abstract bool IsSaveLocation { get; }
    
    protected Hotspot _hotspot;
    private OnClickHandler _onClick;

    protected virtual void Awake()
    {
        _hotspot = GetComponent<Hotspot>();
        _hotspot.SetHandler(this);
        _onClick = GetComponentInChildren<OnClickHandler>(true);
    }

    public bool OnClick()
    {
        // With no OnClickHandler the click is always accepted; otherwise that handler decides.
        return _onClick == null || _onClick.OnClick(_hotspot);
    }

    public virtual void OnEnter(bool isBackwards, IHotspot previousHotspot)
    {
    }

    public virtual void OnExit()
    {
    }
}
}
