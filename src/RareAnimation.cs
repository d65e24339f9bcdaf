using UnityEngine;

/// <summary>
/// Plays the Animator's "Rare" trigger, then returns Idle after 2 seconds.
/// </summary>
public class RareAnimation : IAnimalState
{
	private float _time;

	public void enter(AnimalController c)
	{
		c.GetComponent<Animator>().SetTrigger("Rare");
	}

	public IAnimalState update(AnimalController c)
	{
		_time += Time.deltaTime;
		if (_time >= 2.0f) {
			return new Idle();
		}
		return null;
	}
}
