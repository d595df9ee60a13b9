// Stand-in for NGUI's UIScrollView: records how far it was scrolled and when its bars show.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum ShowCondition
    {
        Always,
        OnlyIfNeeded,
    }

    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public float mScroll; // sum of the Scroll calls

    public void Scroll(float delta)
    {
        mScroll += delta;
    }
}
