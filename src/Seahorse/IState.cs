namespace Seahorse
{
	/// <summary>
	/// A state of TestAnimalController: enter once when it starts, update returns the next state or null.
	/// </summary>
	public interface IState
	{
		void enter(TestAnimalController c);
		IState update(TestAnimalController c);
	}
}
