/*
 * Lets the player pick up a GameStateItem once. When entered, it acquires the item and shows the
 * UiNewItem canvas loaded from Resources. Its confirm callback closes the canvas, returns the
 * player to the previous hotspot, and removes both the hotspot and the item's scene object.
 */
using UnityEngine;
using Talrafen.GameState;
using Talrafen.Inventory;
using Talrafen.Navigation;
using Talrafen.State;

namespace Talrafen.Interactions
{
public class InteractionEventPickup : AbstractInteractionEventStationary
{
    [SerializeField]
    private GameStateItem _item;

    [SerializeField]
    private GameObject _itemRepresentation;
    
    private GameStateItem _modifiedItem;
    private IHotspot _previousHotspot;

    protected override void Awake()
    {
        base.Awake();
    }
    public void Start()
    {
        // A nonzero game-state value means the item was already taken, so the hotspot and its
        // scene object are removed on load.
        if (GameState.GameState.Get(_item) != 0)
        {
            _hotspot.SetState(HotspotState.DESTROY);
            if (_itemRepresentation)
            {
                Destroy(_itemRepresentation);
            }
        }
    }

    public override void OnEnter(bool isBackwards, IHotspot previousHotspot)
    {
        _previousHotspot = previousHotspot;
        // The item returned by Acquire supplies the image and name shown in SetupItem.
        _modifiedItem = GameStateItem.Acquire(_item);
        StateManager.SwitchState(new FullscreenUIState(Resources.Load<ModalCanvas>("UiNewItem"), false, SetupItem, null));
    }

    private void SetupItem(ModalCanvas canvas)
    {
        canvas.GetComponent<UiNewItem>().Init(_modifiedItem.ItemImage, _modifiedItem.ItemName, () =>
        {
            canvas.Close();
            HotspotManager.TeleportTo(_previousHotspot, true);
            _hotspot.SetState(HotspotState.DESTROY);
            if (_itemRepresentation)
            {
                Destroy(_itemRepresentation);
            }
        });
    }
}
}
