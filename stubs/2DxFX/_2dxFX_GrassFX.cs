// Stand-in for 2DxFX's GrassFX sprite shader effect: keeps its settings and draws nothing.
using UnityEngine;

public class _2dxFX_GrassFX : MonoBehaviour
{
	public float Heat;
	public float Speed;
}
