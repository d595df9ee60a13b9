// Stand-in for NGUI's UIPanel: holds alpha (kept within 0..1) and the clipping offset.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] private float mAlpha = 1f;
    public Vector2 clipOffset;

    public float alpha
    {
        set { mAlpha = System.Math.Clamp(value, 0f, 1f); }
    }
}
