// Stand-in for NGUI's UISlider: its value, kept within 0..1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = System.Math.Clamp(value, 0f, 1f); }
    }
}
