// Stand-in for NGUI's UIToggle: only its checked state.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public bool value;
}
