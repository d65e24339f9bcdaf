using UnityEngine;

/// <summary>
/// Swims to a random point inside the movable area, then returns IdleForward. A Reaction or Eat
/// state interrupts it.
/// </summary>
public class Normal : IAnimalState
{
	private Vector2 _target_position;

	public void enter(AnimalController c)
	{
		float x = Random.Range(GameService.MOVABLE_MIN_X, GameService.MOVABLE_MAX_X);
		float y = Random.Range(GameService.MOVABLE_MIN_Y, GameService.MOVABLE_MAX_Y);
		_target_position = new Vector2(x, y);
	}

	public IAnimalState update(AnimalController c)
	{
		//割り込むステータスチェック
		IAnimalState emg_state = c.forceStateCheck("Reaction", "Eat");
		if (emg_state != null) {
			return emg_state;
		}

		// Stops once it is there or held at the edge.
		if (c.moveTo(_target_position) == false) {
			return new IdleForward();
		}
		return null;
	}
}
