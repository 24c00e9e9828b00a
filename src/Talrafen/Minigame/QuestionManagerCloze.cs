using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Talrafen.Minigame
{
    /// <summary>
    /// Fills the source with shuffled option words and builds the text as word items and gaps. An
    /// answer is right when each gap holds the option its {n} names.
    /// </summary>
    public class QuestionManagerCloze : MonoBehaviour
    {
        [SerializeField] DropArea _source;
        [SerializeField] FlowGridLayout _text;
        [SerializeField] Transform _textPrefab;
        [SerializeField] DropArea _gapPrefab;
        [SerializeField] DragItem _itemPrefab;
        [SerializeField] LayoutGroupManager _dragArea;
        [SerializeField] Button submitButton;

        private int _numAnswers;
        List<int> _gapOrder = new List<int>();

        public void Init(ClozeData question)
        {
            _source.Clear();
            int numOptions = question.Options.Length;
            // randomOrder[i] is the option position for the i-th item added; each item keeps that
            // position as its Index for checking.
            int[] randomOrder = Utilities.RandomRangeArray(0, numOptions);
            float maxWidth = 0;
            for (int i = 0; i < numOptions; i++)
            {
                // The widest option sets the width of every gap (plus 5), so any word fits any
                // gap.
                float width = AddItem(question.Options[randomOrder[i]], randomOrder[i]).GetComponent<RectTransform>().rect.width;
                if(width > maxWidth){
                    maxWidth = width;
                }
            }

            SetupCloze(question, maxWidth);         
            HandleSubmitInteractable();
        }

        private void OnEnable()
        {
             //submit button interactable only if all items have been dropped in a gap
            DragItem.DragEnd += HandleSubmitInteractable;
        }

        private void OnDisable()
        {
            DragItem.DragEnd -= HandleSubmitInteractable;
        }

        private void HandleSubmitInteractable()
        {
            submitButton.interactable = (_source.GetItemCount() == 0);
        }

        private void SetupCloze(ClozeData question, float maxWidth)
        {
            if (string.IsNullOrEmpty(question.Text))
            {
                Debug.LogError("Close does not contain text data.");
                return;
            }
            // split by lines to support \n
            String[] lines = question.Text.Split('\n');
            _text.Clear();
            _numAnswers = 0;
            for(int l = 0; l < lines.Length; l++)
            {
                // add slots to gap order
                MatchCollection slotMatches = Regex.Matches(lines[l], @"\{(\d)\}");
                String[] subLines = Regex.Split(lines[l], @"\{\d\}"); //split by slots
                for (int i = 0; i < subLines.Length; i++)
                {
                    // Leading or trailing spaces yield empty strings, and each still becomes a
                    // text item. Example: " you " gives "", "you", "".
                    String[] words = subLines[i].Split(' '); //split by space
                    //add each word to cloze
                    for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
                    {
                        var item = Instantiate(_textPrefab, _text.transform);
                        item.GetComponentInChildren<TextMeshProUGUI>().text = words[wordIndex];
                        _text.AddItem(item.GetComponent<RectTransform>());
                    }

                    // A line with k slots splits into k+1 pieces, so a gap follows every piece
                    // except the last.
                    if (i < subLines.Length - 1) //not last line -> add gap after text
                    {
                        _numAnswers++;
                        DropArea gap = Instantiate(_gapPrefab);
                        gap.GetComponentInChildren<LayoutElement>().minWidth = maxWidth + 5;
                        _text.AddItem(gap.GetComponent<RectTransform>());
                        _gapOrder.Add(Int32.Parse(slotMatches[i].Groups[1].Value));
                    }
                }
                //wrap after line (except after last line)
                if(l < lines.Length - 1)
                {
                    _text.AddLinebreak();
                }
            }
        }

        private DragItem AddItem(string text, int index)
        {
            DragItem item = Instantiate(_itemPrefab);
            item.Init(text, _dragArea, index);
            _source.Add(item);
            return item;
        }
        
        public bool CheckAnswer()
        {
            bool isRight = true;
            string answers = "";
            // get correct order and compare to gap items
            DragItem[] items = _text.GetComponentsInChildren<DragItem>();
            //not all items have been filled in
            if (items.Length != _numAnswers)
            {
                isRight = false;
            }
            
            for (int i = 0; i < items.Length; i++)
            {
                // Example: "The {1} is {0}." wants option 1 in the first gap and option 0 in the
                // second.
                var itemIsRight = items[i].Index == _gapOrder[i];
                items[i].SetInteractable(false);
                items[i].SetSubmitColor(itemIsRight);
                if (!itemIsRight)
                {
                    answers = answers + items[i].GetName() + ",";
                    isRight = false;
                }
            }
            return isRight;
        }
    }
}
