using UnityEngine;

/// <summary>
/// Swims fast to bring the Mouse to the nearest food; Food.OnTriggerEnter2D does the eating.
/// Returns Idle once no food is left.
/// </summary>
public class Eat : IAnimalState
{
	private FoodManager _food_manager;

	public void enter(AnimalController c)
	{
		_food_manager = Object.FindObjectOfType<FoodManager>();
	}

	public IAnimalState update(AnimalController c)
	{
		GameObject food = _food_manager.getNearFood();
		if (food == null) {
			return new Idle();
		}
		c.moveTo(food.transform.position, true);
		return null;
	}
}
