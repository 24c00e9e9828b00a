using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Talrafen.Minigame
{
    // Controls the cloze test
    public class QuestionManagerClozeTelsavan : MonoBehaviour
    {
        // Drop Area for options to be dragged to gaps
        [SerializeField]
        private DropArea _source;
        // The layout containing the text
        [SerializeField]
        private FlowGridLayoutTelsavan _text;
        // Prefab to instantiate for text, which are not gaps.
        [SerializeField]
        private Transform _textPrefab;
        // Prefab to instantiate for gaps (containing dropareas)
        [SerializeField]
        private ClozeDropArea _gapPrefab;
        // Prefab instantiated for items, which then is added to _source layout
        [SerializeField]
        private DragItem _itemPrefab;
        // Layout of _source
        [SerializeField]
        private LayoutGroupManager _dragArea;
        [SerializeField]
        private Button submitButton;

        //Stores ordered correct gap numbers
        private List<int> _gapOrder = new List<int>();
        //Counts how many gaps there should be
        private int _numAnswers;

        // Initializes the Cloze test with given content
        public void Init(ClozeData question)
        {
            //Reset
            _source.Clear();

            int numOptions = question.Options.Length;

            int[] randomOrder = Utilities.RandomRangeArray(0, numOptions);

            //Spawn all options
            float maxWidth = 0f;
            for (int i = 0; i < numOptions; i++)
            {
                //Evaluate the max width during spawn to autosize gaps after
                float width = AddItem(question.Options[randomOrder[i]], randomOrder[i]).GetComponent<RectTransform>().rect.width;
                if (width > maxWidth)
                {
                    maxWidth = width;
                }
            }

            //Fill Cloze test layout
            SetupCloze(question, maxWidth);

            HandleSubmitInteractable();
        }

        private void OnEnable()
        {
            DragItem.DragEnd += HandleSubmitInteractable;
        }

        private void OnDisable()
        {
            DragItem.DragEnd -= HandleSubmitInteractable;
        }

        private void HandleSubmitInteractable()
        {
            //Interactable if no items left over
            submitButton.interactable = (_source.GetItemCount() == 0);
        }

        // Fills a layout with text, gaps written in {n} format will be replaced by a gap of width "maxWidth"
        private void SetupCloze(ClozeData question, float maxWidth)
        {
            if (string.IsNullOrEmpty(question.Text))
            {
                Debug.LogError("Close does not contain text data.");
                return;
            }

            string[] lines = question.Text.Split(new[]{ '\n' },
                System.StringSplitOptions.None);//Separate Lines

            _text.Clear();

            _numAnswers = 0;

            //Go through every line
            for (int i = 0; i < lines.Length; i++)
            {
                MatchCollection matches = Regex.Matches(lines[i], "\\{(\\d)\\}");//Find all matches
                string[] textAndGaps = Regex.Split(lines[i], "\\{\\d\\}");//Find all text including gaps

                //Go through all text pieces
                for (int j = 0; j < textAndGaps.Length; j++)
                {
                    //Go through every word separately
                    string[] words = textAndGaps[j].Split(' ');//Separate words
                    for (int k = 0; k < words.Length; k++)
                    {
                        //Instantiate and setup text objects
                        Transform textItem = Instantiate(_textPrefab, _text.transform);
                        textItem.GetComponentInChildren<TextMeshProUGUI>().text = words[k];
                        _text.AddItem(textItem.GetComponent<RectTransform>());
                    }

                    //Do gaps remain?
                    if (j < textAndGaps.Length - 1)
                    {
                        _numAnswers++;

                        ClozeDropArea gap = Instantiate(_gapPrefab);
                        gap.GetComponentInChildren<LayoutElement>().minWidth = maxWidth + 5f;
                        _text.AddItem(gap.GetComponent<RectTransform>());

                        _gapOrder.Add(int.Parse(matches[j].Groups[1].Value));
                    }
                }

                //Only linebreak if there is another line
                if (i < lines.Length - 1)
                {
                    //Add a linebreak, so the next line is in the next layout
                    _text.AddLinebreak();
                }
            }
        }

        // Instantiate a new DragItem from the prefab, set description and layout and add it to the DropArea
        private DragItem AddItem(string text, int index)
        {
            DragItem temp = Instantiate(_itemPrefab);
            temp.Init(text, _dragArea, index);
            temp.transform.Rotate(new Vector3(0,0,1), Random.Range(-2,3));

            _source.Add(temp);

            return temp;
        }

        public bool CheckAnswer()
        {
            bool success = true;

            string feedback = "";
            DragItem[] items = _text.GetComponentsInChildren<DragItem>();

            if (items.Length != _numAnswers)
            {
                success = false;
            }

            for (int i = 0; i < items.Length; i++)
            {
                DragItem item = items[i];

                bool itemRight = item.Index == _gapOrder[i];

                item.SetInteractable(false);
                item.SetSubmitColor(itemRight);

                if (!itemRight)
                {
                    feedback = feedback + item.GetName() + ",";

                    success = false;
                }
            }

            return success;
        }
    }
}
