/*
 * Shows a multiple-choice question from the question data and creates one button per answer from a
 * prefab, in random order. It reports through the callback whether the clicked answer was the
 * correct one. Any click closes the dialog and destroys the created buttons before the callback
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MinigameMemoryQuestionDialog : MonoBehaviour
{
    [SerializeField] private TMPro.TMP_Text textField;
    [SerializeField] private GameObject _optionPrefab;
    [SerializeField] private GameObject _optionContainer;

    private Talrafen.Minigame.MinigameMemoryQuestionData _questionData;
    private Action<bool> OnAnswer;

    public void ShowDialog(Talrafen.Minigame.MinigameMemoryQuestionData data, Action<bool> onAnswerCallback)
    {
        _questionData = data;
        OnAnswer = onAnswerCallback;
        textField.text = data.Question;
        SetupAnswers();
        gameObject.SetActive(true);
    }

    public void SetupAnswers()
    {
        List<Answer> allAnswers = new List<Answer>();
        // The correct answer goes in first, and every wrong answer follows. A wrong answer with
        // the same text still gets its own button.
        allAnswers.Add(new Answer(_questionData.CorrectAnswer, true));
        foreach (string wrongAnswer in _questionData.WrongAnswers)
        {
            allAnswers.Add(new Answer(wrongAnswer, false));
        }

        // Ordering by a random key shuffles the answers. OrderBy computes the key once per
        // element, so the sort stays consistent.
        var shuffledAnswers = allAnswers.OrderBy(item => UnityEngine.Random.value);
        foreach (Answer answer in shuffledAnswers)
        {
            SetupAnswerButton(answer.Text, answer.IsAnswerCorrect);
        }

    }

    private struct Answer
    {
        public string Text { get; }
        public bool IsAnswerCorrect { get; }

        public Answer(string answerText, bool answerCorrect)
        {
            Text = answerText;
            IsAnswerCorrect = answerCorrect;
        }
    }

    private void SetupAnswerButton(string answer, bool isCorrect)
    {
        var button = Instantiate(_optionPrefab, _optionContainer.transform);
        var textField = button.GetComponentInChildren<TextMeshProUGUI>(true);
        if (textField != null)
        {
            textField.text = answer;
        }

        var buttonComponent = button.GetComponent<UnityEngine.UI.Button>();
        if (buttonComponent != null)
        {
            // A prefab without a Button still shows its text, but clicking it can never answer the
            // dialog.
            if (isCorrect == false)
            {
                buttonComponent.onClick.AddListener(OnWrongButtonClick);
            }
            else
            {
                buttonComponent.onClick.AddListener(OnCorrectButtonClick);
            }
        }
    }

    public void OnCorrectButtonClick()
    {
        Close();
        // Close runs first, so the callback can open the dialog again and get a fresh set of
        // buttons.
        OnAnswer?.Invoke(true);
    }
    
    public void OnWrongButtonClick()
    {
        Close();
        OnAnswer?.Invoke(false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // Destroy takes effect only at the end of the frame. The children therefore keep their
        // positions, and indexing up to childCount reaches each one.
        for (int index = 0; index < _optionContainer.transform.childCount; ++index)
        {
            Destroy(_optionContainer.transform.GetChild(index).gameObject);
        }
    }
}
