using UnityEngine;
using Talrafen.Minigame;
using Talrafen.Navigation;

namespace Talrafen.UI
{
  public class TeacherArea : MonoBehaviour
  {
    [SerializeField]
    private PasswordInput _passwordInput;
    [SerializeField]
    private RectTransform _passwordLockedContent;
    [SerializeField]
    [Space]
    [Header("Minigames")]
    private MinigameCanvas[] _minigameEmail;
    [SerializeField]
    private MinigameCanvas[] _minigameCopyright;
    private ModalCanvas _current;

    private void Awake()
    {
      // Awake runs once per object, so hiding and showing later does not relock content that was
      // already unlocked.
      _passwordLockedContent.gameObject.SetActive(false);
      _passwordInput.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
      _passwordInput.PasswordCorrect += PasswordInputOnPasswordCorrect;
    }

    private void OnDisable()
    {
      // Hide also disables this object, so while a minigame is open a PasswordCorrect event goes
      // unhandled.
      _passwordInput.PasswordCorrect -= PasswordInputOnPasswordCorrect;
    }

    private void PasswordInputOnPasswordCorrect()
    {
      _passwordLockedContent.gameObject.SetActive(true);
      _passwordInput.gameObject.SetActive(false);
    }

    public void Show()
    {
      SetVisible(true);
    }

    public void Hide()
    {
      SetVisible(false);
    }

    private void SetVisible(bool value)
    {
      gameObject.SetActive(value);
    }

    private void PlayMinigame(ModalCanvas minigamePrefab)
    {
      // Only the latest instance is tracked; the close callback destroys whatever _current holds
      // when it fires.
      _current = Instantiate(minigamePrefab);
      _current.SetCloseCallback(DestroyCurrentMinigame);
      Hide();
    }

    private void DestroyCurrentMinigame()
    {
      Show();
      // Show runs first; Destroy takes effect at the end of the frame.
      Destroy(_current.gameObject);
    }

    public void PlayMinigameEmail(int index)
    {
      // Clamps only the upper end: with three prefabs, index 5 plays the prefab at index 2.
      PlayMinigame(_minigameEmail[Mathf.Min(index, _minigameEmail.Length - 1)]);
    }

    public void PlayMinigameCopyright(int index)
    {
      PlayMinigame(_minigameCopyright[Mathf.Min(index, _minigameCopyright.Length - 1)]);
    }
  }
}
