// Stand-in for 2DxFX's Jelly sprite shader effect: keeps its settings and draws nothing.
using UnityEngine;

public class _2dxFX_Jelly : MonoBehaviour
{
	public float Heat;
	public float Speed;
}
