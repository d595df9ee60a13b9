// Stand-in for NGUI's TweenPosition: Play(true) moves localPosition from 'from' to 'to' over
// 'duration' seconds of scaled time, Play(false) moves it back from 'to' to 'from'.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    private bool mPlaying;
    private bool mForward = true;
    private float mFactor;

    public void Play(bool forward)
    {
        mForward = forward;
        mFactor = 0f;
        mPlaying = true;
        Apply();
    }

    void Update()
    {
        if (!mPlaying)
        {
            return;
        }
        mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
        Apply();
    }

    void Apply()
    {
        if (mFactor >= 1f)
        {
            mFactor = 1f;
            mPlaying = false;
        }
        Vector3 a = mForward ? from : to;
        Vector3 b = mForward ? to : from;
        transform.localPosition = new Vector3(a.x + (b.x - a.x) * mFactor, a.y + (b.y - a.y) * mFactor, a.z + (b.z - a.z) * mFactor);
    }
}
