/*
 * Editor-created achievement asset whose serialized identifier is hidden in the inspector and
 * read-only to code.
 */
using UnityEngine;

namespace Talrafen.Achievements
{
    [CreateAssetMenu(menuName = "WWW/Achievement")]
    public class Achievement : ScriptableObject
    {
        [HideInInspector][SerializeField] private string id;
        public string ID => id;
    }
}
