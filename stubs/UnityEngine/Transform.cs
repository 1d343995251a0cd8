// Stand-in for Unity's Transform and RectTransform: the hierarchy (parent, children, Find by path) and
// local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        /// <summary>
        /// Setter only in this stub, unlike Unity, where localEulerAngles can also be read back;
        /// the angles are turned into a rotation at once and kept only as localRotation.
        /// </summary>
        public Vector3 localEulerAngles { set => localRot = Quaternion.Euler(value); }

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScl;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// Setter only in this stub, unlike Unity, where eulerAngles can also be read; it sets the
        /// world rotation through the rotation setter.
        /// </summary>
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPos;
                Vector3 s = parentTransform.lossyScale;
                return parentTransform.position + parentTransform.rotation * new Vector3(s.x * localPos.x, s.y * localPos.y, s.z * localPos.z);
            }
            set
            {
                if (parentTransform == null) { localPos = value; return; }
                Vector3 s = parentTransform.lossyScale;
                Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                localPos = new Vector3(Divide(v.x, s.x), Divide(v.y, s.y), Divide(v.z, s.z));
            }
        }

        static float Divide(float a, float b) => b == 0f ? 0f : a / b;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool before = gameObject.activeInHierarchy;
            AttachTo(newParent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                localScl = new Vector3(Divide(scale.x, p.x), Divide(scale.y, p.y), Divide(scale.z, p.z));
            }
            Engine.ActiveChanged(gameObject, before);
        }

        internal void AttachTo(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        internal void CopyLocal(Transform source)
        {
            localPos = source.localPos;
            localRot = source.localRot;
            localScl = source.localScl;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (var child in current.children)
                {
                    if (child.name == part) { next = child; break; }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Only stores and returns the value in this stub, unlike Unity, where setting offsetMax
        /// changes anchoredPosition and sizeDelta.
        /// </summary>
        public Vector2 offsetMax { get; set; }
    }
}
