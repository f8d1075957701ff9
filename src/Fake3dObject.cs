/*
 * Moves child objects sideways in proportion to how low their sprites reach, so they shift by
 * different amounts when the root moves on x. Start measures each child's lowest sprite edge and
 * stores its ratio to m_BottomY. Update then applies the root's x change times that ratio to each
 * child.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fake3dObject : MonoBehaviour
{
    public GameObject m_RootObj;
    public List<GameObject> m_ChildObjList = new List<GameObject>();
    public float m_BottomY = -320.0f;
    private float m_PrevRootPosX;
    private Dictionary<GameObject, float> m_MultiplyValues = new Dictionary<GameObject, float>();

	void Start()
    {
        foreach (var childObj in m_ChildObjList)
        {
            float bottomY = float.PositiveInfinity;
            UISprite[] sprites = childObj.GetComponentsInChildren<UISprite>(true);

            foreach (var sprite in sprites)
            {
                float lpy = 0.0f;
                // Sprite height is taken from localScale.y, and where the bottom edge lies depends
                // on the pivot. Example: a centred sprite at y -100 with scale 80 reaches -140.
                switch (sprite.pivot)
                {
                case UIWidget.Pivot.TopLeft:
                case UIWidget.Pivot.Top:
                case UIWidget.Pivot.TopRight:
                    lpy = sprite.transform.localPosition.y - sprite.transform.localScale.y;
                    break;
                case UIWidget.Pivot.Left:
                case UIWidget.Pivot.Center:
                case UIWidget.Pivot.Right:
                    lpy = sprite.transform.localPosition.y - sprite.transform.localScale.y * 0.5f;
                    break;
                case UIWidget.Pivot.BottomLeft:
                case UIWidget.Pivot.Bottom:
                case UIWidget.Pivot.BottomRight:
                    lpy = sprite.transform.localPosition.y;
                    break;
                }

                bottomY = Mathf.Min(bottomY, lpy);
            }

            // Example: a lowest edge of -160 with m_BottomY -320 gives 0.5, so a root move of 10
            // moves the child 5.
            m_MultiplyValues.Add(childObj, bottomY / m_BottomY);
        }

        m_PrevRootPosX = m_RootObj.transform.localPosition.x;
	}
    
	void Update()
    {
        float lpx = m_RootObj.transform.localPosition.x;

        if (m_PrevRootPosX != lpx)
        {
            float disX = lpx - m_PrevRootPosX;

            foreach (var value in m_MultiplyValues)
            {
                Transform childTransform = value.Key.transform;
                Vector3 lp = childTransform.localPosition;
                lp.x += disX * value.Value;
                childTransform.localPosition = lp;
            }

            m_PrevRootPosX = lpx;
        }
	}
}
