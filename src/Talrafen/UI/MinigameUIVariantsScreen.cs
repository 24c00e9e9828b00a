/*
 * Builds a picker that lets the player choose between an original minigame and its numbered
 * variants. Show destroys the buttons from the previous call, then instantiates one button for the
 * original and one per variant under variantsContainer. It labels them from localization keys,
 * sets the title, and activates the screen. Clicking a button passes that button's MinigameCanvas
 * to VariantClicked. The screen starts hidden from Awake.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Minigame;

namespace Talrafen.UI
{
  public class MinigameUIVariantsScreen : MonoBehaviour
  {
    [SerializeField]
    private MinigameUIVariantButton variantButtonPrefab;
    [Header("References")]
    [SerializeField]
    private TMP_Text title;
    [SerializeField]
    private TMP_Text subtitle;
    [SerializeField]
    private RectTransform variantsContainer;
    [Tooltip("Variant Text - has to be localization key!")]
    [SerializeField]
    private string variantsText = "";
    [Tooltip("Original Variant Text - has to be localization key!")]
    [SerializeField]
    private string originalText = "";

    /// <summary>
    /// Resolved through I2 Localization every time it is read; Show then replaces "{varNr}" with
    /// the variant's one-based number.
    /// </summary>
    public string VariantsText => new LocalizedString(variantsText);

    public string OriginalText => new LocalizedString(originalText);

    /// <summary>
    /// Starts as a no-op lambda, so a click invokes it without a null check even when nothing else
    /// is assigned.
    /// </summary>
    public Action<MinigameCanvas> VariantClicked = w => { };
    private List<MinigameUIVariantButton> variantButtons = new List<MinigameUIVariantButton>();

    private void Awake()
    {
      Hide();
    }

    public void Show(MinigameCanvas original, MinigameCanvas[] minigameVariants)
    {
      // Unity defers Destroy to the end of the frame; clearing the list afterwards stops later
      // Show calls from destroying these buttons again.
      foreach (MinigameUIVariantButton variantButton in variantButtons)
        UnityEngine.Object.Destroy(variantButton.gameObject);
      variantButtons.Clear();
      GenerateButton(original).SetText(OriginalText);
      for (int index = 0; index < minigameVariants.Length; ++index)
        GenerateButton(minigameVariants[index]).SetText(VariantsText.Replace("{varNr}", (index + 1).ToString()));
      title.SetText(original.IntroTitle);
      this.gameObject.SetActive(true);
    }

    public void Hide()
    {
      this.gameObject.SetActive(false);
    }

    private MinigameUIVariantButton GenerateButton(MinigameCanvas minigame)
    {
      MinigameUIVariantButton altButton = UnityEngine.Object.Instantiate<MinigameUIVariantButton>(variantButtonPrefab, variantsContainer);
      // The lambda captures this call's minigame argument, so each button reports its own canvas.
      altButton.GetComponent<Button>().onClick.AddListener(() => VariantClicked(minigame));
      variantButtons.Add(altButton);
      return altButton;
    }
  }
}
