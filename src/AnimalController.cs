using UnityEngine;

/// <summary>
/// Runs the pet's IAnimalState states, starting in Idle, and keeps it inside the movable area.
/// A tap on the pet and food in the tank interrupt through forceStateCheck.
/// </summary>
public class AnimalController : AnimalBaseController
{
	private IAnimalState _state;
	private FoodManager foodManager;
	private GrowModel growModel;
	private Transform mouse;
	// Set by a tap on the pet, cleared when Reaction is handed out.
	private bool is_tapped;

	void Start()
	{
		foodManager = FindObjectOfType<FoodManager>();
		growModel = FindObjectOfType<GrowModel>();
		mouse = transform.FindChild("Mouse");
		_grow();

		_state = new Idle();
		_state.enter(this);
		NotificationCenter.DefaultCenter.AddObserver(this, "onGesture");
		NotificationCenter.DefaultCenter.AddObserver(this, "onGrow");
	}

	void Update()
	{
		IAnimalState next_state = _state.update(this);
		if (next_state != null) {
			_state = next_state;
			_state.enter(this);
		}
	}

	public int getSortingOrder()
	{
		return GetComponent<SpriteRenderer>().sortingOrder;
	}

	/// <summary>
	/// The first of the named states whose cause is there, or null.
	/// </summary>
	public IAnimalState forceStateCheck(params string[] names)
	{
		foreach (string name in names) {
			if (name == "Reaction" && is_tapped) {
				is_tapped = false;
				return new Reaction();
			}
			if (name == "Eat" && foodManager.isFoodExist()) {
				return new Eat();
			}
		}
		return null;
	}

	/// <summary>
	/// Swims the way it faces (is_flip = facing right).
	/// </summary>
	public void moveForward(float speed)
	{
		float dir = is_flip ? 1f : -1f;
		_moveBase(transform.position + new Vector3(dir, 0, 0), speed);
		_clamp();
	}

	/// <summary>
	/// Faces the target and swims so that the Mouse child reaches it; false once it can go no
	/// further (arrived, or held at the edge).
	/// </summary>
	public bool moveTo(Vector2 target_position, bool is_fast = false)
	{
		Vector3 before = transform.position;
		_lookBase(target_position, 0);
		Vector3 target = (Vector3)target_position - (mouse.position - transform.position);
		target.z = before.z;
		_moveBase(target, is_fast ? 2.0f : 1.0f);
		_clamp();
		return transform.position != before;
	}

	private void _clamp()
	{
		Vector3 pos = transform.position;
		pos.x = Mathf.Clamp(pos.x, GameService.MOVABLE_MIN_X, GameService.MOVABLE_MAX_X);
		pos.y = Mathf.Clamp(pos.y, GameService.MOVABLE_MIN_Y, GameService.MOVABLE_MAX_Y);
		transform.position = pos;
	}

	// Size from GrowModel, keeping the sign of the flip.
	private void _grow()
	{
		float scale = growModel.getScale();
		float sign = transform.localScale.x < 0 ? -1f : 1f;
		transform.localScale = new Vector3(scale * sign, scale, transform.localScale.z);
	}


	//////// Notification ////////

	private void onGesture(NotificationCenter.Notification n)
	{
		if (n.data != null && (n.data["gameObject"] as GameObject) == gameObject) {
			is_tapped = true;
		}
	}

	private void onGrow(NotificationCenter.Notification n)
	{
		_grow();
	}
}
