// Stand-in for Unity's Transform and RectTransform: the hierarchy and local placement only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds a child list and local values; unlike Unity, position sums parent positions, ignoring
    /// parent rotation and scale, and eulerAngles is only the local rotation.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 eulerAngles
        {
            get => localEulerAngles;
            set => localEulerAngles = value;
        }

        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        public int childCount => Children.Count;

        public Transform GetChild(int index) => Children[index];

        public void SetParent(Transform newParent)
        {
            parent?.Children.Remove(this);
            // Keeps localPosition, where Unity's one-argument SetParent keeps the world position.
            parent = newParent;
            newParent?.Children.Add(this);
            if (newParent != null) gameObject.ActivateIfNeeded();
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent.Children.Remove(this);
            parent.Children.Insert(System.Math.Min(index, parent.Children.Count), this);
        }

        internal void CopyTransform(Transform to)
        {
            to.localPosition = localPosition;
            to.localScale = localScale;
            to.localEulerAngles = localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }

        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 p = position;
            Rect r = rect;
            corners[0] = new Vector3(p.x + r.xMin, p.y + r.yMin, p.z);
            corners[1] = new Vector3(p.x + r.xMin, p.y + r.yMax, p.z);
            corners[2] = new Vector3(p.x + r.xMax, p.y + r.yMax, p.z);
            corners[3] = new Vector3(p.x + r.xMax, p.y + r.yMin, p.z);
        }
    }
}
