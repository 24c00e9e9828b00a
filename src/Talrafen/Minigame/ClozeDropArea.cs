using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;

namespace Talrafen.Minigame
{
    //Drop area where gaps are placed
    public class ClozeDropArea : MonoBehaviour, IDropHandler
    {
        [SerializeField]
        private LayoutGroupManager _itemContainer;
        [SerializeField]
        private GameObject _backgroundChild;

        private void Update()
        {
            _backgroundChild.SetActive(_itemContainer.GetItemCount() == 0);
        }

        public void OnDrop(PointerEventData data)
        {
            Add(data.pointerDrag.GetComponent<DragItem>());
        }

        public void Add(DragItem item)
        {
            if (item)
            {
                //Move item into pos and store old parent
                RectTransform addedItem = item.AddTo(_itemContainer);
                //If layout needed resizing (gap is full)
                if (addedItem != null)
                {
                    //Get dragitem that has been replaced
                    DragItem replacedItem = addedItem.GetComponent<DragItem>();
                    //Add to where item came from if it did not come from here
                    if (replacedItem.OriginalContainer != _itemContainer)
                    {
                        replacedItem.AddTo(replacedItem.OriginalContainer);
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
}
