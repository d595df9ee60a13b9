// Stand-in for NGUI's UISprite: holds alpha and fill amount (both kept within 0..1, as NGUI does).
using UnityEngine;

public class UISprite : MonoBehaviour
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private float mFillAmount = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = System.Math.Clamp(value, 0f, 1f); }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = System.Math.Clamp(value, 0f, 1f); }
    }
}
