// Stand-in for UnityEngine.UI.LayoutRebuilder, written for this project from the game's calls.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        /// <summary>Lays out every enabled layout group under layoutRoot (itself included), innermost groups
        /// first so that a group sees its children's new sizes; then applies aspect ratio fitters.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null)
                return;
            var order = new List<Transform>();
            Collect(layoutRoot, order);
            foreach (var t in order)
                foreach (var group in t.GetComponents<LayoutGroup>())
                    if (group.enabled)
                        group.SetLayout();
            foreach (var t in order)
                foreach (var fitter in t.GetComponents<AspectRatioFitter>())
                    if (fitter.enabled)
                        fitter.UpdateRect();
        }

        // Children before their parent.
        private static void Collect(Transform t, List<Transform> order)
        {
            if (!t.gameObject.activeInHierarchy)
                return;
            foreach (Transform child in t)
                Collect(child, order);
            order.Add(t);
        }
    }
}
