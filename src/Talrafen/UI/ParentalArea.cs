/*
 * Spawns a new teacher area from the prefab each time ShowTeacherArea is called, with no parent.
 */
using UnityEngine;

namespace Talrafen.UI
{
    public class ParentalArea : MonoBehaviour
    {
        [SerializeField] private RectTransform teacherAreaPrefab;

        void Awake()
        {
        }

        public void ShowTeacherArea()
        {
            Instantiate(teacherAreaPrefab);
        }
    }
}
