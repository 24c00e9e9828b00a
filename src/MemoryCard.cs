/*
 * Shows a memory-game card as a UI Image that swaps between a front sprite and the back sprite it
 * starts with. Presses are forwarded to the minigame handler given by Initialize, which must be
 * called before the card is pressed. SelectCard, DeselectCard and Hide only change what the Image
 * shows and hold no selection state of their own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MemoryCard : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    internal enum CardType
    {
        SAVE,
        BLUETOOTH,
        REFRESH,
        WIFI,
        GOLDI,
        MOUSE
    }
    
    [SerializeField] private CardType _type;

    internal CardType MemoryType
    {
        get => _type;
        set => _type = value;
    }
    
    [SerializeField] private Sprite _frontImage;
    
    internal Sprite FrontImage
    {
        get => _frontImage;
        set => _frontImage = value;
    }
    
    [SerializeField] private Sprite _backImage;

    private Image _imageComponent;
    private Talrafen.Minigame.MinigameMemory minigameHandler;
    
    void Start()
    {
        _imageComponent = GetComponent<Image>();
        // The back sprite is taken from whatever the Image shows at Start, replacing any
        // serialized value, so the card has to begin face down.
        _backImage = _imageComponent.sprite;
    }

    public void Initialize(Talrafen.Minigame.MinigameMemory minigameMemory)
    {
        minigameHandler = minigameMemory;
    }

    private void TurnToFront()
    {
        _imageComponent.sprite = _frontImage;
    }

    private void TurnToBack()
    {
        _imageComponent.sprite = _backImage;
    }

    public void SelectCard()
    {
        TurnToFront();
    }

    public void DeselectCard()
    {
        TurnToBack();
    }

    public void Hide()
    {
        _imageComponent.enabled = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Without an earlier Initialize call the handler is null and this call throws.
        minigameHandler.SelectCard(this);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
