/*
 * Shows hint text in a dialog and, on Close, runs the stored callback before hiding the dialog.
 */
using System;
using UnityEngine;

public class MinigameMemoryHintDialog : MonoBehaviour
{
    [SerializeField] private TMPro.TMP_Text textField;

    private Action OnClose;

    public void ShowDialog(string hintText, Action closeCallback)
    {
        OnClose = closeCallback;
        textField.text = hintText;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        OnClose?.Invoke();
        gameObject.SetActive(false);
    }
}
