// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy, sibling order and
// positions (a child's position is its parent's position plus its local position scaled by the
// parent's lossy scale; rotation is kept but ignored for positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 localPositionValue;
        [SerializeField] Vector3 localScaleValue = Vector3.one;
        [SerializeField] Quaternion rotationValue = Quaternion.identity;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }
        public Quaternion rotation { get => rotationValue; set => rotationValue = value; }
        public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);

        public Vector3 position
        {
            get => parentValue == null ? localPositionValue : parentValue.position + Vector3.Scale(localPositionValue, parentValue.lossyScale);
            set
            {
                if (parentValue == null) { localPositionValue = value; return; }
                Vector3 s = parentValue.lossyScale, d = value - parentValue.position;
                localPositionValue = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform parent { get => parentValue; set => SetParent(value); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children, by whole name; unlike Unity, a name with '/' is not followed as a
        /// path.
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.name == name);

        /// <summary>
        /// Without a parent this gives 0, unlike Unity, which gives the root's place in the scene.
        /// </summary>
        public int GetSiblingIndex() => parentValue == null ? 0 : parentValue.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            List<Transform> list = parentValue.children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Walks a copy of the children, so destroying or moving them while looping is safe.</summary>
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Uses sizeDelta alone; in Unity the anchors' span of the parent's rect is added to the
        /// size.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
