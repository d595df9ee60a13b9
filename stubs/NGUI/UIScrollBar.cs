// Stand-in for NGUI's UIScrollBar: holds its value and alpha.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public float value;
    public float alpha = 1f;
}
