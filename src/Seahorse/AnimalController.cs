/*
 * Drives an animal through a small state machine. Start looks up the services, finds the "Mouse"
 * child of the Player-tagged object, enters IdleState and registers three notification handlers.
 * Each frame, Update asks the current IState for a successor and calls enter on it when one is
 * returned. IdleState waits just over 3 seconds and then yields NormalState, which moves toward a
 * random point. Both states switch to EatState once targetFood is set, and EatState returns to
 * idle when its captured food reads as null. The shown code only ever sets the public STATE
 * property to NONE.
 */
using UnityEngine;

namespace Seahorse
{
	/**
	 * ステートパターンでビジネスロジックを実装。スレートの名前だけ見れば、
	 * どこらへんに何の処理があるかはっきりみえるすぐれもの。
	 */
	public class TestAnimalController : AnimalBaseController
	{
		/**
		 * メンバ変数
		 */
		public enum STATE{
			NONE,
			APPROACHING,
			EAT_START,
			EATING,
			REACTION
		}
		public GameObject targetFood;

		private GameService gameService;
		private GrowModel growModel;
		private FoodManager foodManager;
		private GameObject mouse;

		public STATE state{get;set;}
		private IState _state;

		void Start()
		{
			gameService = (GameService)FindObjectOfType(typeof(GameService));
			growModel = (GrowModel)FindObjectOfType(typeof(GrowModel));
			foodManager = (FoodManager)FindObjectOfType(typeof(FoodManager));
			mouse = GameObject.FindWithTag("Player").transform.FindChild("Mouse").gameObject;

			state = STATE.NONE;
			// The first state needs enter called by hand, just as Update does for every later
			// state.
			_state = new IdleState ();
			_state.enter (this);
			NotificationCenter.DefaultCenter.AddObserver(this,"onGesture");
			NotificationCenter.DefaultCenter.AddObserver(this,"onGrow");
			NotificationCenter.DefaultCenter.AddObserver(this,"onDie");
		}

		void Update()
		{
			// A null return keeps the current state. A returned instance replaces it, and its
			// enter runs once before its first update.
			IState nextState = _state.update (this);
			if (nextState != null)
			{
				_state = nextState;

				_state.enter (this);
			}
		}

		public bool moveTo(Vector2 targetPosition, bool is_fast = false)
		{
			// Shifts the target by the offset from this object to the mouse child. For example, a
			// target of (1,0) with the mouse 0.5 to the right becomes (0.5,0). The Vector3 offset
			// loses its z when converted.
			targetPosition -= _getMouseDiff();
			float spped = 1.0f;
			if (is_fast == true) spped = 2.0f;
			_moveBase(targetPosition, spped);
			// Returns true in every case.
			return true;
		}

		public Vector2 getRandomPosition()
		{
			// Each axis is drawn uniformly from -2 to 2, ends included.
			float x = Random.Range( - 2f, 2f);
			float y = Random.Range( - 2f, 2f);
			return new Vector2(x, y);
		}

		private Vector2 _getMouseDiff()
		{
			return (mouse.transform.position - transform.position);
		}


		//////// Notification ////////

		private void onDie()
		{
		}

		private void onGesture(NotificationCenter.Notification n)
		{

		}

		private void onGrow(NotificationCenter.Notification n)
		{
		}
	}

	public class EatState : IState
	{
		private GameObject food;

		public void enter(TestAnimalController c)
		{
			// The food reference is captured at entry, so later changes to c.targetFood are not
			// seen. Only this object reading as null, as a destroyed Unity object does, ends
			// eating.
			food = c.targetFood;
		}

		public IState update(TestAnimalController c)
		{
			if (food == null)
			{
				return new IdleState();
			}

			return null;
		}
	}

	public class NormalState : IState
	{
		private Vector2 _targetPosition;

		public void enter(TestAnimalController c)
		{
			// The target is picked once per entry, so each new NormalState walks to one fixed
			// point.
			_targetPosition = c.getRandomPosition();
		}

		public IState update(TestAnimalController c)
		{
			// Food takes priority over movement.
			if (c.targetFood != null)
			{
				return new EatState();
			}

			if(c.moveTo(_targetPosition) == false)
			{
				return new IdleState();
			}

			return null;
		}
	}

	public class IdleState : IState
	{
		/// <summary>
		/// This starts at 0 for each instance, and every transition creates a new IdleState, so the
		/// wait restarts on each return to idle.
		/// </summary>
		float _time;

		public void enter(TestAnimalController c)
		{
		}

		public IState update(TestAnimalController c)
		{
			if (c.targetFood != null)
			{
				return new EatState();
			}

			_time += Time.deltaTime;
			// The comparison is strictly greater than 3 seconds of accumulated frame time.
			if (_time > 3f)
			{
				return new NormalState();
			}

			return null;
		}
	}
}
