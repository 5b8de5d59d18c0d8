// Stand-in for the project's endless scroll view (Mopsicus.InfiniteScroll): just enough for the
// scripts to run headless; not that library's code.
using System;
using UnityEngine;

namespace Mopsicus.InfiniteScroll
{
    public enum Direction
    {
        Top,
        Bottom,
    }

    /// <summary>A list whose rows live under the child "Content", made from Prefab and filled by OnFill.</summary>
    public class EndlessScroll : MonoBehaviour
    {
        public Action<int, GameObject> OnFill;
        public Func<int, int> OnHeight;
        public Action<Direction> OnPull;
        /// <summary>Row template; Resources.Load&lt;GameObject&gt;("ScrollRow") when null.</summary>
        public GameObject Prefab;

        Transform Content => transform.Find("Content");

        /// <summary>Destroys the rows, then creates and fills count rows.</summary>
        public void InitData(int count)
        {
            Transform content = Content;
            while (content.childCount > 0)
            {
                DestroyImmediate(content.GetChild(0).gameObject);
            }
            for (int i = 0; i < count; i++)
            {
                Fill(NewRow(content), i);
            }
        }

        /// <summary>
        /// The list now holds count items, newCount of them new: Bottom appends rows for the last
        /// newCount indexes; Top inserts newCount rows first and refills every row in order.
        /// </summary>
        public void ApplyDataTo(int count, int newCount, Direction direction)
        {
            Transform content = Content;
            if (direction == Direction.Bottom)
            {
                for (int i = count - newCount; i < count; i++)
                {
                    Fill(NewRow(content), i);
                }
                return;
            }
            for (int i = 0; i < newCount; i++)
            {
                Transform row = NewRow(content);
                content.children.Remove(row);
                content.children.Insert(i, row);
            }
            for (int i = 0; i < content.childCount; i++)
            {
                Fill(content.GetChild(i), i);
            }
        }

        /// <summary>Stand-in for the user dragging past an end of the list: invokes OnPull.</summary>
        public void Pull(Direction direction) => OnPull?.Invoke(direction);

        Transform NewRow(Transform content)
        {
            GameObject template = Prefab != null ? Prefab : Resources.Load<GameObject>("ScrollRow");
            return Instantiate(template.transform, content);
        }

        void Fill(Transform row, int index)
        {
            OnFill?.Invoke(index, row.gameObject);
            if (OnHeight != null)
            {
                var rect = (RectTransform)row;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, OnHeight(index));
            }
        }
    }
}
