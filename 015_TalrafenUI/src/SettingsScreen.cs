using IngameDebugConsole;
using UnityEngine;
using Talrafen.Episodes;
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
      // Only the key's presence counts, so the console is recreated on every start until it is
      // toggled off.
      if (!PlayerPrefs.HasKey("DEVELOPER_CONSOLE"))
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

    /// <summary>
    /// Only these ids are unlocked, so a new minigame needs its id added here.
    /// </summary>
    public void UnlockAllMinigames()
    {
      SaveGame.UnlockMinigame("1x1");
      SaveGame.UnlockMinigame("copyright");
      SaveGame.UnlockMinigame("poster");
      SaveGame.UnlockMinigame("email");
      SaveGame.UnlockMinigame("filmscript");
      SaveGame.UnlockMinigame("buraksarticle");
      SaveGame.UnlockMinigame("memory");
      SaveGame.UnlockMinigame("fakenewschat");
    }

    public void ToggleConsole()
    {
      if (PlayerPrefs.HasKey("DEVELOPER_CONSOLE"))
      {
        // While the key exists, a console was created in Awake or below, so Instance is there to
        // destroy.
        Destroy(DebugLogManager.Instance.gameObject);
        PlayerPrefs.DeleteKey("DEVELOPER_CONSOLE");
      }
      else
      {
        Instantiate<DebugLogManager>(developerConsolePrefab);
        // The stored value is never read, because HasKey alone is the flag.
        PlayerPrefs.SetString("DEVELOPER_CONSOLE", "");
      }
    }

    public void LoadEndScene()
    {
      SceneManagement.SceneManagement.LoadSceneDirect(SceneNames.End);
    }
  }
}
