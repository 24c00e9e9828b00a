// Stand-in for UnityEngine.UI.GridLayoutGroup, written for this project from the game's calls: on a rebuild
// the children get cellSize and are placed row by row from the top-left corner.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        [SerializeField]
        protected Vector2 m_CellSize = new Vector2(100f, 100f);

        [SerializeField]
        protected Vector2 m_Spacing = Vector2.zero;

        [SerializeField]
        protected Constraint m_Constraint = Constraint.Flexible;

        [SerializeField]
        protected int m_ConstraintCount = 2;

        public Vector2 cellSize
        {
            get => m_CellSize;
            set => m_CellSize = value;
        }

        public Vector2 spacing
        {
            get => m_Spacing;
            set => m_Spacing = value;
        }

        public Constraint constraint
        {
            get => m_Constraint;
            set => m_Constraint = value;
        }

        public int constraintCount
        {
            get => m_ConstraintCount;
            set => m_ConstraintCount = Mathf.Max(1, value);
        }

        private int ColumnCount(int childCount)
        {
            switch (m_Constraint)
            {
                case Constraint.FixedColumnCount:
                    return m_ConstraintCount;
                case Constraint.FixedRowCount:
                    return Mathf.Max(1, Mathf.CeilToInt(childCount / (float)m_ConstraintCount - 0.001f));
                default:
                    float width = rectTransform.rect.width - padding.horizontal;
                    return Mathf.Max(1, Mathf.FloorToInt((width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
            }
        }

        /// <summary>
        /// Unlike Unity's GridLayoutGroup, which honours startCorner, startAxis and childAlignment,
        /// this stub always fills rows from the top-left corner inside the padding.
        /// </summary>
        internal override void SetLayout()
        {
            var children = rectChildren;
            int columns = ColumnCount(children.Count);
            for (int i = 0; i < children.Count; i++)
            {
                int column = i % columns;
                int row = i / columns;
                SetChildAlongAxis(children[i], 0, padding.left + column * (m_CellSize.x + m_Spacing.x), m_CellSize.x);
                SetChildAlongAxis(children[i], 1, padding.top + row * (m_CellSize.y + m_Spacing.y), m_CellSize.y);
            }
        }
    }
}
