/*
 * Shows exactly one of a set of page objects and steps through them cyclically with Next and
 * Previous, starting at the first page.
 */
using UnityEngine;

namespace Talrafen.Minigame
{
    public class SicherImNetzWebsite : MonoBehaviour
    {
        [SerializeField] private GameObject[] pages;

        private int _currentIndex = 0;

        private void Awake()
        {
            SetPage(_currentIndex);
        }

        private void SetPage(int index)
        {
            // Out-of-range indices are ignored, so the current page stays.
            if(index < 0 || index >= pages.Length)
            {
                return;
            }

            for(int i = 0; i < pages.Length; i++)
            {
                pages[i].SetActive(index == i);

                if(index == i)
                {
                    _currentIndex = i;
                }
            }
        }

        public void Next()
        {
            // Wraps past the end, e.g. with 3 pages, index 2 goes to 0.
            SetPage((_currentIndex + 1) % pages.Length);
        }

        public void Previous()
        {
            // Wraps below zero, e.g. with 3 pages, index 0 goes to 2.
            SetPage(_currentIndex - 1 < 0 ? pages.Length - 1 : _currentIndex - 1);
        }
    }
}
