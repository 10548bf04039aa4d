// Stand-in for the Unity engine: Transform (hierarchy, local and world position and rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 m_Position;
        [SerializeField] Quaternion m_Rotation = Quaternion.identity;
        [System.NonSerialized] Transform _parent;
        [System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, _parent)) return;
            Vector3 pos = position; Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            Engine.RefreshTree(gameObject);
        }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 localPosition { get => m_Position; set => m_Position = value; }
        public Quaternion localRotation { get => m_Rotation; set => m_Rotation = Quaternion.Normalize(value); }
        public Vector3 localEulerAngles { get => m_Rotation.eulerAngles; set => m_Rotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => _parent == null ? m_Position : _parent.TransformPoint(m_Position);
            set => m_Position = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => _parent == null ? m_Rotation : _parent.rotation * m_Rotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * Quaternion.Normalize(value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(float x, float y, float z) => localRotation = m_Rotation * Quaternion.Euler(x, y, z);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_Position + m_Rotation * p;
            return _parent == null ? v : _parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            return Quaternion.Inverse(m_Rotation) * (p - m_Position);
        }
    }
}
