/*
 * Spawns, tracks and removes falling food. postFood instantiates the prefab above the play area
 * and adds it to foodObjList. getNearFood searches that list for the object closest to the Mouse
 * object. removeFood, called by Food, takes the object back out of the list and destroys it; when
 * the food is eaten, it also adds the food's value to GrowModel's fullness and may award a point.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Tack;

public class FoodManager : MonoBehaviour
{
	public GameObject foodPrefab;

	private List<GameObject> foodObjList = new List<GameObject> ();
	private GrowModel growModel;
	private PointModel pointModel;
	private GameObject animal;
	private AnimalController animalClass;
	private GameObject mouse;
	private Vector3 mousePosition;

	void Start()
	{
		animal = GameObject.FindWithTag ("Player").gameObject;
		animalClass = animal.GetComponent<AnimalController> ();
		growModel = GameObject.Find ("GrowModel").GetComponent<GrowModel> ();
		pointModel = GameObject.Find ("PointModel").GetComponent<PointModel> ();
		this.mouse = GameObject.Find ("Mouse").gameObject;
	}

	void Update()
	{
	}

	public void postFood()
	{
		// x is random within plus or minus 2.5, and y is fixed at 5, the height from which Food
		// starts falling.
		var pos = new Vector2 (UnityEngine.Random.Range (-2.5f, 2.5f), 5f);
		var foodObject = (GameObject)Instantiate (foodPrefab, pos, transform.rotation);
		foodObject.name = "food";
		// Uses the animal's sorting order so the food sprite draws on the same layer as the
		// animal.
		foodObject.transform.GetComponent<SpriteRenderer> ().sortingOrder = this.animalClass.getSortingOrder ();
		this.__incrementCurrentFood (foodObject);
	}

	public GameObject getNearFood()
	{
		if (isFoodExist () == false) {
			return null;
		}

		this.mousePosition = mouse.transform.position;
		var mousePos = this.mousePosition;
		GameObject resultObj = null;
		// foodDist 0 stands for no candidate yet; with distances 3, 1 and 2, the result is the
		// object at distance 1.
		var nearDist = 0f;
		var foodDist = 0f;
		foreach (GameObject obj in this.foodObjList) {
			nearDist = UnityEngine.Vector2.Distance (obj.transform.position, mousePos);
			if (foodDist == 0 || foodDist > nearDist) {
				foodDist = nearDist;
				resultObj = obj;
			}
		}
		return resultObj;
	}

	public void removeFood(GameObject foodObj, int type)
	{
		switch (type) {
		case 1:
			// Animalにくっつける
			// この時点ではお腹に貯めておく的な
			var food = foodObj.transform.GetComponent<Food> ();
			// Recorded before the value is added, so a point is awarded only when this meal moves
			// fullness from below 99 to 99 or more, not when fullness was already at 99 or above.
			var is_decrement = growModel.param.fullness < 99f;
			growModel.attachFullness (food.param.value);
			SaveWrapper.setBool (KeyDefine.TUTO_FIRST_FULLNESS, true); // 初回ごはん
			// 99→100になったか
			if (is_decrement) {
				if (growModel.param.fullness >= 99f) {
					var point = 1;
					GameObject.FindObjectOfType<Sick.TickerManager> ().add (StringManager.Instance.get ("MESSAGE_FULL_POINT_GET", point.ToString ()));
					pointModel.increasePoint (point);
				}
			}
			break;
		case 2:
			break;
		}
		this.__decrementCurrentFood (foodObj);
		Destroy (foodObj);
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes made by a caller alter what this
	/// manager tracks.
	/// </summary>
	public List<GameObject> getFoodList()
	{
		return this.foodObjList;
	}

	public int getFoodCount()
	{
		return this.foodObjList.Count;
	}

	public bool isFoodExist()
	{
		return getFoodCount () > 0;
	}

	private void __incrementCurrentFood(GameObject foodObj)
	{
		this.foodObjList.Add (foodObj);
	}

	private void __decrementCurrentFood(GameObject foodObj)
	{
		this.foodObjList.Remove (foodObj);
	}
}
