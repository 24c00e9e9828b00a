/*
 * Shows a dialog with two sprites and runs the callback given to ShowFeedback when the dialog
 * closes. Pressing its button first runs the public PressedButton action and then closes the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class MemoryFeedbackPanel : MonoBehaviour
{
    [SerializeField] private Image _spriteLeft;
    [SerializeField] private Image _spriteRight;

    /// <summary>
    /// Starts as a no-op, so invoking it needs no null check.
    /// </summary>
    public System.Action PressedButton = () => { return; };
    
    private System.Action _onCloseDialog;
    
    public void ShowFeedback(Sprite spriteLeft, Sprite spriteRight, System.Action closeCallback)
    {
        gameObject.SetActive(true);
        _spriteLeft.sprite = spriteLeft;
        _spriteRight.sprite = spriteRight;
        _onCloseDialog = closeCallback;
    }

    public void OnPressedButton()
    {
        PressedButton();
        Close();
    }
    
    public void Close()
    {
        gameObject.SetActive(false);
        _onCloseDialog?.Invoke();
    }
}
