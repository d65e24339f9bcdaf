/*
 * Moves a food sprite straight down each frame and hands it to FoodManager.removeFood when it
 * falls to y -4 or below (type 2) or touches a Player-tagged collider (type 1). Start fixes the
 * fall speed, rolls a fullness value and tints the sprite with one of nine colors.
 */
using System;
using UnityEngine;
using Tack;

public class Food : MonoBehaviour
{
	public class Param
	{
		public int id;
		public string name;
		public string img;
		public float value;
		public float speed;
	}

	public Param param = new Param();

	private GameObject mouse;
	private FoodManager foodManager;

	void Start()
	{
		// Overrides whatever speed the Param held, so the fall rate is 0.3 units per second.
		param.speed = 0.3f;
		param.speed = 0.3f;
		param.value = _makeFullnessValue ();
		mouse = GameObject.FindWithTag ("Player").transform.FindChild ("Mouse").gameObject;
		foodManager = GameObject.Find ("FoodManager").GetComponent<FoodManager> ();
		transform.GetComponent<SpriteRenderer> ().color = _getFoodColor ();
	}

	private Color _getFoodColor()
	{
		// The int overload excludes its maximum, so rand is 1 through 9.
		var rand = UnityEngine.Random.Range (1, 10);
		switch (rand) {
		case 1:
			return ColorUtils.ToRGB (0xEF9A9A);
		case 2:
			return ColorUtils.ToRGB (0xCE93D8);
		case 3:
			return ColorUtils.ToRGB (0x9FA8DA);
		case 4:
			return ColorUtils.ToRGB (0x81D4FA);
		case 5:
			return ColorUtils.ToRGB (0x80CBC4);
		case 6:
			return ColorUtils.ToRGB (0xC5E1A5);
		case 7:
			return ColorUtils.ToRGB (0xFFF59D);
		case 8:
			return ColorUtils.ToRGB (0xFFCC80);
		case 9:
			return ColorUtils.ToRGB (0xBCAAA4);
		default:
			return ColorUtils.ToRGB (0xB0BEC5);
		}
	}

	private float _makeFullnessValue()
	{
		// The float overload includes both ends, giving a value from 10 to 15.
		var val = UnityEngine.Random.Range (10f, 15f);
		return val;
	}

	void Update()
	{
		this._moveDown ();
		this._dropCheck ();
	}

	private void _moveDown()
	{
		var y = param.speed * Time.deltaTime;
		transform.position = new Vector3(transform.position.x, transform.position.y - y, transform.position.z);
	}

	private void _dropCheck ()
	{
		if (transform.position.y <= -4f) {
			foodManager.removeFood(gameObject, 2);
		}
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		if (c.tag == "Player") {
			foodManager.removeFood(gameObject, 1);
		}
	}
}
