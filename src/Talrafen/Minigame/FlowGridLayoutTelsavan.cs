using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    //Specialized version for clozes (worked in units on a different project)
    public class FlowGridLayoutTelsavan : LayoutGroupManager
    {
        //List of rows
        private List<HorizontalLayoutGroup> _horizontalGroups = new List<HorizontalLayoutGroup>();
        private List<RectTransform> _horizontalTransforms = new List<RectTransform>();
        [SerializeField]
        private HorizontalLayoutGroup _horizontalPrefab;
        //Use to keep track of rows that need rebuilding for unchanged entries after a change
        private int _lastRowAddedTo;
        [SerializeField]
        private RectTransform _parent;
        protected override void Awake()
        {
            base.Awake();
        }

        private void SetupRow()
        {
            //Instantiate new Row
            HorizontalLayoutGroup horizontalGroup = Instantiate(_horizontalPrefab, transform);

            //Add new row to lists
            _horizontalGroups.Add(horizontalGroup);
            _horizontalTransforms.Add(horizontalGroup.GetComponent<RectTransform>());
        }

        public override void Clear()
        {
            base.Clear();

            foreach (RectTransform horizontalTransform in _horizontalTransforms)
            {
                Destroy(horizontalTransform.gameObject);
            }

            _horizontalGroups.Clear();
            _horizontalTransforms.Clear();

            SetupRow();
        }

        public override void RemoveItem(RectTransform item)
        {
            base.RemoveItem(item);

            //Remove parents

            foreach (RectTransform itemToRemove in _items)
            {
                if (itemToRemove != null)
                    itemToRemove.SetParent(null);
            }

            //Re-add
            _lastRowAddedTo = 0;

            foreach (RectTransform itemToAdd in _items)
            {
                if (itemToAdd == null)
                    StartNewRow();
                else
                    AddItem(itemToAdd);
            }

            //Destroy everything that does not have a parent
            while (_lastRowAddedTo < _horizontalGroups.Count - 1)
            {
                RectTransform transformToDestroy = _horizontalTransforms[_lastRowAddedTo + 1];

                _horizontalTransforms.RemoveAt(_lastRowAddedTo + 1);
                _horizontalGroups.RemoveAt(_lastRowAddedTo + 1);

                Destroy(transformToDestroy.gameObject);
            }
        }

        //Start new row in the layout
        public void AddLinebreak()
        {
            _items.Add(null);//Add null to _items which will be not counted during access but will stay to rebuild,
            StartNewRow();
        }

        private void StartNewRow()
        {
            SetupRow();//Setup a row
            _lastRowAddedTo++;//Update last added row
        }

        //Try to add an item to rows and start new ones if needed, until it fits
        public override RectTransform AddItem(RectTransform item)
        {
            if (!_items.Contains(item))
            {
                _items.Add(item);
            }

            //Store width for comparison, since adding can only make it grow
            float lastWidth = ((RectTransform)transform).rect.width;

            //Add to last row
            item.SetParent(_horizontalTransforms[_lastRowAddedTo], false);
            item.localScale = Vector3.one;

            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);

            //If the width changed, start a new row and add again
            if (_horizontalTransforms[_lastRowAddedTo].rect.width > lastWidth)
            {
                SetupRow();
                item.SetParent(_horizontalTransforms[_lastRowAddedTo + 1], false);
                item.localScale = Vector3.one;
                _lastRowAddedTo++;
            }

            //If entries pushed behind this one, shift down
            if (_maxEntries > 0 && _items.Count > _maxEntries)
            {
                return _items[_items.Count - 2];
            }

            return null;
        }
    }
}
