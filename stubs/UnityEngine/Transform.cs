// Stand-in for the Unity engine: Transform and RectTransform. Plainly, a child's position is its parent's
// position plus its local position, its rotation the parent's times its local one (plain, runs without Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentField; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentField is null ? 0 : parentField.children.IndexOf(this);
        }

        public Vector3 position
        {
            get { return parentField is null ? localPosition : parentField.position + localPosition; }
            set { localPosition = parentField is null ? value : value - parentField.position; }
        }

        public Quaternion rotation
        {
            get { return parentField is null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField is null ? value : Inverse(parentField.rotation) * value; }
        }

        // The scale with the parents' scales, for the colliders.
        internal Vector3 lossyScale
        {
            get { return parentField is null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            Link(parent);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
            Host.Wake(gameObject);
        }

        internal void Link(Transform parent)
        {
            if (parentField is not null) parentField.children.Remove(this);
            parentField = parent;
            if (parent is not null) parent.children.Add(this);
        }

        // Takes the place of the object's plain transform (AddComponent<RectTransform>).
        internal void Replace(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            parentField = old.parentField;
            if (parentField is not null) parentField.children[parentField.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            children.ForEach(child => child.parentField = this);
            old.destroyed = true;
        }

        // Euler angles in degrees, about the local axes.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        // Along the local axes.
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        // Turns the forward (z) axis to the target and the up (y) axis towards worldUp.
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 f = (worldPosition - position).normalized;
            Vector3 r = Cross(worldUp, f).normalized;
            Vector3 u = Cross(f, r);
            if (r == Vector3.zero) return;
            rotation = new Quaternion(Part(1f + r.x - u.y - f.z, u.z - f.y), Part(1f - r.x + u.y - f.z, f.x - r.z),
                Part(1f - r.x - u.y + f.z, r.y - u.x), Part(1f + r.x + u.y + f.z, 1f));
        }

        // A quaternion component from the rotation matrix's diagonal sum, with the sign of its off-diagonal part.
        private static float Part(float diagonal, float sign)
        {
            return (float)Math.Sqrt(Math.Max(0f, diagonal)) / 2f * (sign < 0f ? -1f : 1f);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        private static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }
    }

    // The transform of a UI object.
    public sealed class RectTransform : Transform
    {
    }
}
