/*
 * Screen of debug and maintenance actions, called from outside as public methods. They clear save
 * data, mark the tutorial episode complete, unlock eight minigames by ID, and load the end scene
 * directly. They can also toggle an in-game developer console. Whether the console is on is stored
 * in PlayerPrefs as the mere presence of a key, so the setting lasts across launches. Awake hides
 * the screen and recreates the console when that key exists.
 */
using IngameDebugConsole;
using UnityEngine;
using Talrafen.Episodes;
using Talrafen.Minigame;
using Talrafen.Savegame;
using Talrafen.SceneManagement;

namespace Talrafen.UI
{
  public class SettingsScreen : MonoBehaviour
  {
    [SerializeField]
    private EpisodeDefinition _tutorial;
    [SerializeField]
    private DebugLogManager developerConsolePrefab;
    private const string DEVELOPER_CONSOLE_PREF = "DEVELOPER_CONSOLE";

    private void Awake()
    {
      Hide();
      // Only the key's presence matters; ToggleConsole stores an empty string as its value.
      if (!PlayerPrefs.HasKey(DEVELOPER_CONSOLE_PREF))
        return;
      Instantiate<DebugLogManager>(developerConsolePrefab);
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

    public void ClearAllData()
    {
      SaveGame.ClearAllData();
    }

    public void CompleteTutorial()
    {
      SaveGame.CompleteEpisode(_tutorial);
    }

    public void UnlockAllMinigames()
    {
      SaveGame.UnlockMinigame(Minigame1x1.ID);
      SaveGame.UnlockMinigame(MinigameCopyright.ID);
      SaveGame.UnlockMinigame(MinigamePoster.ID);
      SaveGame.UnlockMinigame(MinigameEMail.ID);
      SaveGame.UnlockMinigame(MinigameFilmScript.ID);
      SaveGame.UnlockMinigame(MinigameBuraksArticle.ID);
      SaveGame.UnlockMinigame(MinigameMemory.ID);
      SaveGame.UnlockMinigame(MinigameFakeNews.ID);
    }

    public void ToggleConsole()
    {
      if (PlayerPrefs.HasKey(DEVELOPER_CONSOLE_PREF))
      {
        // Reaches the console through DebugLogManager.Instance rather than a stored reference;
        // this is the console created in Awake or by an earlier toggle.
        Destroy(DebugLogManager.Instance.gameObject);
        PlayerPrefs.DeleteKey(DEVELOPER_CONSOLE_PREF);
      }
      else
      {
        Instantiate<DebugLogManager>(developerConsolePrefab);
        // Writing the key after instantiating makes the next Awake, including after a restart,
        // recreate the console.
        PlayerPrefs.SetString(DEVELOPER_CONSOLE_PREF, "");
      }
    }

    public void LoadEndScene()
    {
      SceneManagement.SceneManagement.LoadSceneDirect(SceneNames.End);
    }
  }
}
