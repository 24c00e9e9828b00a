/*
 * Picks the grid's column count from a list of allowed values. The first entry whose cells plus
 * spacing fit the rect width is used, and the last entry is the fallback when no earlier one fits.
 * This runs once in Awake, with the cell width and spacing taken from the grid.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrafen.Minigame
{
    [RequireComponent(typeof(GridLayoutGroup))]
    public class UIDynamicGridCellScaling : MonoBehaviour
    {
        [SerializeField]
        private int[] _validColumns;

        private float _cellSpacing;
        private float _cellWidth;

        private GridLayoutGroup _grid;

        private void Awake()
        {
            _grid = GetComponent<GridLayoutGroup>();
            _grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            _cellSpacing = _grid.spacing.x;
            _cellWidth = _grid.cellSize.x;

            UpdateLayout();
        }

        private void UpdateLayout()
        {
            var rect = ((RectTransform)transform).rect;

            int i;

            for (i = 0; i < _validColumns.Length - 1; ++i)
            {
                var columnCount = _validColumns[i];
                // With cell width 100, spacing 10 and values [4, 3, 2], a 330-wide rect gets 3
                // columns, since 4 needs 430 and 3 needs 320. At a width of 200 nothing fits, and
                // the last entry, 2, is used without a check. The list needs at least one entry.
                if ((columnCount - 1) * _cellSpacing + (columnCount) * _cellWidth <= rect.width)
                    break;
            }
            var columns = _validColumns[i];

            _grid.constraintCount = columns;
        }
    }
}
