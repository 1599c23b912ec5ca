// Stand-in for Unity's UnityEngine.RectTransform (engine), written from the game's calls.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        internal Vector2 m_sizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);

        // The anchors are at the centre of the parent's rect (of the screen, (0, 0), for a top rect).
        Vector2 AnchorReference
        {
            get
            {
                RectTransform p = m_parent as RectTransform;
                if (p == null) return Vector2.zero;
                Rect r = p.rect;
                return r.min + r.size * 0.5f;
            }
        }

        public Vector2 pivot { get { return m_pivot; } set { Vector2 ap = anchoredPosition; m_pivot = value; anchoredPosition = ap; } }
        public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }
        public Vector2 anchoredPosition
        {
            get { return (Vector2)m_localPosition - AnchorReference; }
            set { Vector2 v = AnchorReference + value; m_localPosition = new Vector3(v.x, v.y, m_localPosition.z); }
        }

        public Rect rect { get { return new Rect(-m_pivot.x * m_sizeDelta.x, -m_pivot.y * m_sizeDelta.y, m_sizeDelta.x, m_sizeDelta.y); } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                Vector2 ap = anchoredPosition;
                m_sizeDelta -= offset;
                anchoredPosition = ap + Vector2.Scale(offset, Vector2.one - m_pivot);
            }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                Vector2 ap = anchoredPosition;
                m_sizeDelta += offset;
                anchoredPosition = ap + Vector2.Scale(offset, m_pivot);
            }
        }

        public void GetLocalCorners(Vector3[] corners)
        {
            // A null array or one with fewer than four elements throws here, whereas Unity's
            // RectTransform logs an error and returns without writing any corners.
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin, 0f);
            corners[1] = new Vector3(r.xMin, r.yMax, 0f);
            corners[2] = new Vector3(r.xMax, r.yMax, 0f);
            corners[3] = new Vector3(r.xMax, r.yMin, 0f);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
    }
}
