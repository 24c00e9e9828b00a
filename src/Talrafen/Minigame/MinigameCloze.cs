/*
 * Provides the drag-and-drop parts of a cloze exercise. ClozeData supplies the localized title,
 * text and options. DragItem words move between LayoutGroupManager containers and pass through a
 * shared drag area while held. DropArea gaps accept them and send any word pushed out of a full
 * gap back to where it started. FlowGridLayout is a manager that flows its items into horizontal
 * rows, opening a new row when a row grows wider than the layout or at a line-break marker.
 * Containers only keep item lists, so the list that holds an item decides where AddTo takes it
 * from.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    /// <summary>
    /// Editor-created asset for one cloze exercise. The text marks gaps as {n}, where n is a single
    /// digit naming an option position, and may contain \n for line breaks.
    /// </summary>
    [CreateAssetMenu(fileName = "ClozeData", menuName = "WWW/Minigames/Cloze/ClozeData", order = 1)]
    public class ClozeData : ScriptableObject
    {
        [SerializeField] private string title = "";
        [SerializeField] private string text;
        [SerializeField] private string[] options;
        /// <summary>
        /// Each getter builds a new LocalizedString from the stored key and converts it to a
        /// string, so the value follows the current language on every read.
        /// </summary>
        public string Title => new LocalizedString(title);
        public string Text => new LocalizedString(text);
        /// <summary>
        /// Builds a fresh array on every call, in asset order; that position is what DragItem.Index
        /// and the {n} markers refer to.
        /// </summary>
        public string[] Options => Array.ConvertAll( options, x => new LocalizedString(x).ToString());
    }

    /// <summary>
    /// A draggable word. While held it sits in the shared drag area. _container is the last real
    /// container it was in and _originalContainer the first one, and these are used to return it
    /// after a failed drop or when it is pushed out of a gap.
    /// </summary>
    public class DragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        private LayoutGroupManager _dragArea;
        private LayoutGroupManager _originalContainer;
        private LayoutGroupManager _container;
        private CanvasGroup _canvasGroup;
        private RectTransform _rectTransform;
        private TextMeshProUGUI _text;
        public LayoutGroupManager OriginalContainer => _originalContainer;
        public int Index => _index;
        private int _index;
        private Vector3 _dragOffset;
        [SerializeField] private Color rightColor = Color.green;
        [SerializeField] private Color wrongColor = Color.red;

        /// <summary>
        /// Static hooks shared by all items, starting as empty actions so they can be called with
        /// no subscribers; QuestionManagerCloze listens to DragEnd to update its submit button.
        /// </summary>
        public static Action DragBegin = () => { };
        public static Action DragEnd = () => { };

        /// <summary>
        /// Registry of live items, filled in Awake and emptied in OnDestroy, so SetInteractive
        /// reaches every item at once.
        /// </summary>
        static List<DragItem> _allItems = new List<DragItem>();

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            _canvasGroup = GetComponent<CanvasGroup>();
            _text = GetComponentInChildren<TextMeshProUGUI>();
            _allItems.Add(this);
        }

        /// <summary>
        /// Must run before any drag, since OnBeginDrag moves the item into _dragArea.
        /// </summary>
        public void Init(string text, LayoutGroupManager dragArea, int index)
        {
            _text.text = text;
            _dragArea = dragArea;
            _index = index;
        }

        private void SetContainer(LayoutGroupManager container)
        {
            // Only the first non-drag container becomes the origin; for items built by
            // QuestionManagerCloze that is the source pool.
            if (_originalContainer == null)
            {
                _originalContainer = container;
            }

            _container = container;
        }

        public void OnPointerDown(PointerEventData data)
        {
            // Stores the pointer's distance from the item at press, so dragging keeps the grab
            // point under the pointer instead of snapping the item's position to it.
            _dragOffset = new Vector3(data.position.x, data.position.y, transform.position.z) - transform.position;
        }

        public void OnBeginDrag(PointerEventData data)
        {
            // Entering the drag area does not change _container, so the item still knows where to
            // go back.
            AddTo(_dragArea);
            // Turning off raycast blocking on every item lets the drop raycast reach the gap under
            // the pointer, rather than the dragged word or words already placed.
            SetInteractive(false);
            transform.position = new Vector3(data.position.x, data.position.y, transform.position.z) - _dragOffset;
            DragBegin();
        }

        public void OnDrag(PointerEventData data)
        {
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(data.position);
            transform.position = new Vector3(data.position.x, data.position.y, transform.position.z) - _dragOffset;
        }

        public void OnEndDrag(PointerEventData data)
        {
            // if not dropped on a target, move item back to its container
            if (_dragArea.Contains(_rectTransform))
            {
                AddTo(_container);
            }
            SetInteractive(true);
            DragEnd();
        }

        /// <summary>
        /// Adds to target. If target is full returns an item which was pushed out of the target
        /// </summary>
        /// <param name="target">container manager to be added to</param>
        /// <returns>Item which was pushed out</returns>
        public RectTransform AddTo(LayoutGroupManager target)
        {
            RectTransform pushedRect = null;

            // Takes the item from whichever container lists it, checking the drag area first; the
            // last branch covers the first placement, when no container lists it yet.
            if (_dragArea != null && _dragArea.Contains(_rectTransform))
            {
                pushedRect = _dragArea.RemoveItemTo(_rectTransform, target);       
            }
            else if (_container != null && _container.Contains(_rectTransform))
            {
                pushedRect = _container.RemoveItemTo(_rectTransform, target);                        
             }
            else
            {
                pushedRect = target.AddItem(_rectTransform);
            }

            // The drag area is only a transit stop, so it never becomes the item's container.
            if (target != _dragArea)
            {
                SetContainer(target);
            }
            return pushedRect;
        }

        static void SetInteractive(bool value)
        {
            // Changes every registered item, unlike SetInteractable, which locks one item after
            // checking.
            _allItems.ForEach(item => { item._canvasGroup.blocksRaycasts = value; });
        }

        public void SetInteractable(bool value)
        {
            _canvasGroup.blocksRaycasts = value;
        }

        public void SetSubmitColor(bool isRightAnswer)
        {
            GetComponent<Image>().color = (isRightAnswer) ? rightColor : wrongColor; 
        }

        public void OnPointerUp(PointerEventData data)
        {
            
        }

        private void OnDestroy()
        {
            _allItems.Remove(this);
        }

        public string GetName()
        {
            return _text.text;
        }
    }


    /// <summary>
    /// A gap or the source pool; it accepts dropped items into its own LayoutGroupManager.
    /// </summary>
    public class DropArea : MonoBehaviour, IDropHandler
    {
        [SerializeField]
        LayoutGroupManager _itemContainer;

        public void OnDrop(PointerEventData data)
        {
            // pointerDrag may carry no DragItem; GetComponent then returns null and Add ignores
            // it.
            Add(data.pointerDrag.GetComponent<DragItem>());
        }

        public void Add(DragItem item)
        {
            if (item)
            {
                // With _maxEntries 1 on a gap, dropping a second word returns the word already
                // there.
                RectTransform pushedItem = item.AddTo(_itemContainer);
                if (pushedItem != null)
                {
                    // items are pushed out - move them to their original container
                    DragItem pushedDragItem = pushedItem.GetComponent<DragItem>();
                    // A pushed word whose origin is this very container is left where it is.
                    if (pushedDragItem.OriginalContainer != _itemContainer)
                    {
                        pushedDragItem.AddTo(pushedDragItem.OriginalContainer);
                    }
                }
            }
        }

        public void Clear()
        {
            _itemContainer.Clear();
        }

        public int GetItemCount()
        {
            return _itemContainer.GetItemCount();
        }
    }

    /// <summary>
    /// Lays items out like wrapping text. Each item goes into the current HorizontalLayoutGroup
    /// row, and a null entry in _items marks a forced line break.
    /// </summary>
    public class FlowGridLayout : LayoutGroupManager
    {
        [SerializeField] private HorizontalLayoutGroup _horizontalPrefab;
        [SerializeField] private RectTransform _parent;
        List<HorizontalLayoutGroup> _horizontalGroups = new List<HorizontalLayoutGroup>();
        List<RectTransform> _horizontalTransforms = new List<RectTransform>();

        int _lastRowAddedTo = 0;

        protected override void Awake()
        {
            // The base Awake calls the overridden Clear, which creates the first row; AddItem
            // indexes _horizontalTransforms and needs that row.
            base.Awake(); // trigger clear
        }

        void SetupRow()
        {
            HorizontalLayoutGroup addedGroup = Instantiate(_horizontalPrefab, transform);
            _horizontalGroups.Add(addedGroup);
            _horizontalTransforms.Add(addedGroup.GetComponent<RectTransform>());
        }

        public override void Clear()
        {
            base.Clear();
            //clean up prefab
            foreach (RectTransform rectTransform in _horizontalTransforms)
            {            
                Destroy(rectTransform.gameObject);
            }
            _horizontalGroups.Clear();
            _horizontalTransforms.Clear();
            // Ends with one empty row so AddItem has a row to fill.
            SetupRow();
        }

        public override void RemoveItem(RectTransform item)
        {
            base.RemoveItem(item);
            //clean up parents since we dont want the layout to wrap around the empty rows
            foreach (RectTransform rectTransform in _items)
            {
                if (rectTransform != null)
                    rectTransform.parent = null;
            }
            _lastRowAddedTo = 0;
            foreach (RectTransform rectTransform in _items)
            {                
                if (rectTransform == null)
                {
                    SetupRow();
                    _lastRowAddedTo++;
                }
                else
                    AddItem(rectTransform);
            }
            // Destroys the rows past the last one used, so no empty rows remain at the end after
            // the removal.
            while (_lastRowAddedTo < _horizontalGroups.Count - 1)
            {
                RectTransform remove = _horizontalTransforms[_lastRowAddedTo +1];
                _horizontalTransforms.RemoveAt(_lastRowAddedTo + 1);
                _horizontalGroups.RemoveAt(_lastRowAddedTo +1);
                Destroy(remove.gameObject);
            }                         
        }

        public void AddLinebreak()
        {
           // Stores a null marker, which counts in GetItemCount and against _maxEntries, and
           // starts a new row.
           _items.Add(null);
           SetupRow();
           _lastRowAddedTo++;
        }
          
        public override RectTransform AddItem(RectTransform item)
        {

            if (!_items.Contains(item))
            {
                _items.Add(item);
            }
            // remember width before adding
            float width = ((RectTransform)transform).rect.width;            
            item.parent = _horizontalTransforms[_lastRowAddedTo];
            item.localScale = Vector3.one;
            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
            //check if width has changed -> wrapped
            if (_horizontalTransforms[_lastRowAddedTo].rect.width > width) {                                
                SetupRow();                
                item.parent = _horizontalTransforms[_lastRowAddedTo + 1];
                item.localScale = Vector3.one;
                _lastRowAddedTo++;
            }
            // A cap of 0 means no limit. When the cap is exceeded, the entry added before this one
            // is returned for the caller to move away.
            if (_maxEntries > 0 && _items.Count > _maxEntries)
            {
                return _items[_items.Count - 2];
            }
            return null;         
        }
    }

    /// <summary>
    /// Base container: keeps an ordered list of child RectTransforms, reparents added items under
    /// itself and can cap how many it holds.
    /// </summary>
    public class LayoutGroupManager : MonoBehaviour
    {
        [SerializeField]
        public int _maxEntries = 0;

        protected List<RectTransform> _items = new List<RectTransform>();
        protected RectTransform _rectTransform;

        protected virtual void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            // Clear is virtual, so subclasses run their own setup here as part of Awake.
            Clear();
        }
        
        public virtual void Clear()
        {
            foreach(RectTransform rectTransform in _items)
            {
                // Null entries are line-break markers from FlowGridLayout and have no object to
                // destroy.
                if (rectTransform != null)
                {
                    Destroy(rectTransform.gameObject);
                }
            }
            _items.Clear();
        }

        public virtual RectTransform RemoveItemTo(RectTransform item, LayoutGroupManager target)
        {
            // Adds to the target before removing here, so the pushed-out item reflects the target
            // with the new item already in it.
            RectTransform pushed = target.AddItem(item);
            RemoveItem(item);           
            return pushed;
        }

        public virtual void RemoveItem(RectTransform item)
        {
            if (item != null)
            {
                _items.Remove(item);
            }
        }

        public virtual RectTransform AddItem(RectTransform item)
        {
            // Re-adding an item that is already listed only reparents it, and the count is
            // unchanged.
            if (!_items.Contains(item))
            {
                _items.Add(item);
            }
            item.SetParent(_rectTransform);
            item.localScale = Vector3.one;
            // Example with _maxEntries 1: the gap holds word A, adding B makes the count 2, and A
            // (index 0) is returned. A stays listed until its own move removes it.
            if (_maxEntries > 0 && _items.Count > _maxEntries)
            {
                return _items[_items.Count-2];
            }
            return null;
        }

        public bool Contains(RectTransform item)
        {
            return _items.Contains(item);
        }

        public int GetItemCount()
        {
            return _items.Count;
        }
    }
}
