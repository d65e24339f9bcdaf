/// <summary>
/// One behaviour of the pet: enter runs once when the state starts, update runs every frame and
/// returns the next state, or null to stay.
/// </summary>
public interface IAnimalState
{
	void enter(AnimalController c);
	IAnimalState update(AnimalController c);
}
