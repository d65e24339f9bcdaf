using UnityEngine;

/// <summary>
/// Takes a random sorting order among the decorations' (up to one above all), so the pet swims
/// in front of or behind them, then returns Idle.
/// </summary>
public class ChangeLayer : IAnimalState
{
	public void enter(AnimalController c)
	{
		var layoutManager = Object.FindObjectOfType<LayoutManager>();
		// The int overload excludes the upper bound: min to max + 1.
		int order = Random.Range(layoutManager.getSortingOrderMin(), layoutManager.getSortingOrderMax() + 2);
		c.GetComponent<SpriteRenderer>().sortingOrder = order;
	}

	public IAnimalState update(AnimalController c)
	{
		return new Idle();
	}
}
