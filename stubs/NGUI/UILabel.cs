// Stand-in for NGUI's UILabel: a widget that only holds its text and alpha.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public float alpha = 1f;
}
