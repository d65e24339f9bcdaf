using UnityEngine;

/// <summary>
/// Answers a tap with the Animator's "Reaction" trigger, then returns Idle after 1 second.
/// </summary>
public class Reaction : IAnimalState
{
	private float _time;

	public void enter(AnimalController c)
	{
		c.GetComponent<Animator>().SetTrigger("Reaction");
	}

	public IAnimalState update(AnimalController c)
	{
		_time += Time.deltaTime;
		if (_time >= 1.0f) {
			return new Idle();
		}
		return null;
	}
}
