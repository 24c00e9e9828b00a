using UnityEngine;

namespace Talrafen.UI
{
  public class BackButtonLogic : MonoBehaviour
  {
    private void Update()
    {
      // On Android, Unity maps the system back key to Escape.
      if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
      {
        Application.Quit();
        Debug.Log("Quitting application!");
      }
    }
  }
}
