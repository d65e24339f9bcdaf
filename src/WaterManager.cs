using System.Collections;
using UnityEngine;

/// <summary>
/// Cleans the tank (GrowUIManager's CleanButton): after a short wait, cleanliness is filled to 100.
/// </summary>
public class WaterManager : MonoBehaviour
{
	private GrowModel growModel;

	void Start()
	{
		growModel = FindObjectOfType<GrowModel>();
	}

	public IEnumerator execClean()
	{
		Debug.Log("WaterManager: clean");
		yield return new WaitForSeconds(0.5f);
		growModel.attachClaeness();
	}
}
