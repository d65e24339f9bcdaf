using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The number on a button's corner, from its child "Badge"; hidden at 0.
/// </summary>
public class Badge : MonoBehaviour
{
	public void setBadge(int count)
	{
		Transform badge = transform.FindChild("Badge");
		badge.gameObject.SetActive(count > 0);
		badge.GetComponent<Text>().text = count.ToString();
	}
}
