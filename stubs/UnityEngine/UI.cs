// Stand-in for the Unity engine: the UI (UnityEngine.UI) and UnityEvent. Graphics build their mesh
// when dirty; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public int currentVertCount { get; private set; }
        public void Clear() { currentVertCount = 0; }
        internal void AddQuad() { currentVertCount += 4; }
    }

    public class Graphic : MonoBehaviour
    {
        static readonly List<Graphic> dirty = new List<Graphic>();
        public Color color = Color.white;
        internal int vertexCount;

        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { if (!dirty.Contains(this)) dirty.Add(this); }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            vh.AddQuad();
        }

        protected virtual void OnEnable()
        {
            SetVerticesDirty();
            SetMaterialDirty();
        }

        internal static void RebuildDirty()
        {
            foreach (Graphic g in dirty.ToArray())
            {
                dirty.Remove(g);
                if (g == null || !g.isActiveAndEnabled) continue;
                VertexHelper vh = new VertexHelper();
                g.OnPopulateMesh(vh);
                g.vertexCount = vh.currentVertCount;
            }
        }

        // For the host: how many vertices the graphic's last mesh had.
        public static int VertexCountOf(Graphic g) { return g.vertexCount; }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
