/*
 * Runs one fake-news image round. Every hotspot under the container must be clicked before the
 * drag panel on the same object is enabled. Pressing the image or any hotspot hides all hotspot
 * hints. The question, the explanation and the true or false answer come from the data asset.
 * Hotspots stay hidden until EnableHotspots, and one chosen hotspot can be highlighted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Talrafen.Minigame;

public class MinigameFakeImage : MonoBehaviour, IPointerDownHandler
{

    [SerializeField] private MinigameFakeNewsData _data;

    [SerializeField] private GameObject _hotspotsContainer;

    [SerializeField] private FakeImageHotspot _highlightHotspot;

    private FakeImageHotspot[] _hotspots;
    private Talrafen.UI.FakeNewsDragPanel _dragPanel;
    public string Question => _data.Question;
    public string Explanation => _data.Explanation;
    public bool IsTruth => _data.CorrectAnswer;

    private HashSet<FakeImageHotspot> _clickedHotspots = new HashSet<FakeImageHotspot>();

    void Awake()
    {
        DisableHotspots();
        _dragPanel = GetComponent<Talrafen.UI.FakeNewsDragPanel>();
        _dragPanel.enabled = false;
        // Passing true also finds hotspots in the container that DisableHotspots has just made
        // inactive.
        _hotspots = _hotspotsContainer.GetComponentsInChildren<FakeImageHotspot>(true);
        foreach (var hotspot in _hotspots)
        {
            hotspot.HotspotClicked += OnHotspotClicked;
        }
    }

    public void OnHotspotClicked(FakeImageHotspot hotspot)
    {
        HideAllHints();
        _clickedHotspots.Add(hotspot);
        // The set counts distinct hotspots, so clicking one hotspot repeatedly does not count
        // toward the total.
        if (_clickedHotspots.Count == _hotspots.Length)
        {
            _dragPanel.enabled = true;
        }
    }

    public void EnableHotspots()
    {
        _hotspotsContainer.SetActive(true);
    }

    public void DisableHotspots()
    {
        _hotspotsContainer.SetActive(false);
    }

    public void HighlightHotspot()
    {
        _highlightHotspot.Highlight();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        HideAllHints();
    }

    private void HideAllHints()
    {
        foreach (var hotspot in _hotspots)
        {
            hotspot.HideHint();
        }
    }
}
