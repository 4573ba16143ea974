// Stand-in for the Unity UI Extensions add-on (UnityEngine.UI.Extensions) and the post-processing add-on's GraphicsUtils: state only, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// A list of cells, one a data item, made from the cell prefab under the container.
    /// </summary>
    public class FancyScrollView<TData> : MonoBehaviour
    {
        /// <summary>
        /// Distance between two neighbouring cells' positions, and the position of the cell at the
        /// scroll position.
        /// </summary>
        [SerializeField] protected float cellInterval = 0.2f;
        [SerializeField] protected float cellOffset = 0.5f;
        [SerializeField] protected GameObject cellBase;
        [SerializeField] protected Transform cellContainer;

        protected List<TData> cellData = new List<TData>();

        readonly List<FancyScrollViewCell<TData>> cells = new List<FancyScrollViewCell<TData>>();
        float currentPosition;

        protected void Awake()
        {
            // The template itself is never a cell.
            if (cellBase != null)
            {
                cellBase.SetActive(false);
            }
        }

        /// <summary>
        /// Makes or removes cells until there is one a data item, gives each its item and index,
        /// then places them at the current scroll position.
        /// </summary>
        protected void UpdateContents()
        {
            int count = cellData == null ? 0 : cellData.Count;

            while (cells.Count > count)
            {
                var last = cells[cells.Count - 1];
                cells.RemoveAt(cells.Count - 1);
                if (last != null)
                {
                    Destroy(last.gameObject);
                }
            }

            while (cells.Count < count)
            {
                var go = Instantiate(cellBase);
                go.transform.SetParent(cellContainer, false);
                go.SetActive(true);
                var cell = go.GetComponent<FancyScrollViewCell<TData>>();
                if (cell == null)
                {
                    throw new InvalidOperationException("The cell prefab has no FancyScrollViewCell<" + typeof(TData).Name + ">.");
                }
                cells.Add(cell);
            }

            for (int i = 0; i < count; i++)
            {
                var cell = cells[i];
                cell.DataIndex = i;
                cell.SetVisible(true);
                cell.UpdateContent(cellData[i]);
            }

            UpdatePosition(currentPosition);
        }

        /// <summary>
        /// Each cell gets its place relative to the scroll position:
        /// (index - position) * cellInterval + cellOffset.
        /// </summary>
        protected void UpdatePosition(float position)
        {
            currentPosition = position;
            foreach (var cell in cells)
            {
                if (cell == null)
                {
                    continue;
                }
                cell.UpdatePosition((cell.DataIndex - position) * cellInterval + cellOffset);
            }
        }
    }

    public class FancyScrollViewCell<TData> : MonoBehaviour
    {
        public int DataIndex { get; set; }

        public virtual void UpdateContent(TData itemData)
        {
        }

        public virtual void UpdatePosition(float position)
        {
        }

        public virtual void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Reports scroll position changes to the view; nothing scrolls here, so it only keeps the data count.
    /// </summary>
    public class ScrollPositionController : MonoBehaviour
    {
        [Serializable]
        public class UpdatePositionEvent : UnityEvent<float>
        {
        }

        public UpdatePositionEvent OnUpdatePosition = new UpdatePositionEvent();

        int dataCount;

        public void SetDataCount(int dataCount)
        {
            this.dataCount = dataCount;
        }
    }

    public class SoftMaskScript : MonoBehaviour
    {
        /// <summary>
        /// How much of the mask is cut away, 0 to 1.
        /// </summary>
        public float CutOff = 0f;
    }

    /// <summary>
    /// Counts the elapsed cooldown up to the timeout, where it stays.
    /// </summary>
    public class CooldownButton : MonoBehaviour
    {
        public float CooldownTimeout = 1f;
        public float CooldownTimeElapsed = 0f;

        void Update()
        {
            CooldownTimeElapsed = Mathf.Min(CooldownTimeElapsed + Time.deltaTime, CooldownTimeout);
        }
    }

    [Serializable]
    public class Vector3_Array2D
    {
        public Vector3[] array;
    }

    /// <summary>
    /// A curved image: the control points of its two curves (bottom and top edge) follow their
    /// ratios times the rect's size. Nothing is drawn.
    /// </summary>
    public class CUIImage : MonoBehaviour
    {
        public Vector3_Array2D[] refCurvesControlRatioPoints = new Vector3_Array2D[]
        {
            new Vector3_Array2D
            {
                array = new Vector3[]
                {
                    new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f / 3f, -0.5f, 0f),
                    new Vector3(0.5f / 3f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f)
                }
            },
            new Vector3_Array2D
            {
                array = new Vector3[]
                {
                    new Vector3(-0.5f, 0.5f, 0f), new Vector3(-0.5f / 3f, 0.5f, 0f),
                    new Vector3(0.5f / 3f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f)
                }
            }
        };

        Vector3[][] controlPoints = new Vector3[0][];

        public void UpdateCurveControlPointPositions()
        {
            var rectTransform = transform as RectTransform;
            Vector2 size = rectTransform != null ? new Vector2(rectTransform.rect.width, rectTransform.rect.height) : Vector2.zero;

            int curves = refCurvesControlRatioPoints == null ? 0 : refCurvesControlRatioPoints.Length;
            controlPoints = new Vector3[curves][];
            for (int c = 0; c < curves; c++)
            {
                var ratios = refCurvesControlRatioPoints[c] == null ? null : refCurvesControlRatioPoints[c].array;
                int n = ratios == null ? 0 : ratios.Length;
                controlPoints[c] = new Vector3[n];
                for (int i = 0; i < n; i++)
                {
                    controlPoints[c][i] = new Vector3(ratios[i].x * size.x, ratios[i].y * size.y, ratios[i].z);
                }
            }
        }

        /// <summary>
        /// Would rebuild the curved mesh; nothing is drawn here.
        /// </summary>
        public void Refresh()
        {
        }
    }
}

namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
    }
}
