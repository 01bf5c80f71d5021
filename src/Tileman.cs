using UnityEngine;

/// <summary>
/// Sits on each road tile and refills it when Levelman moves it ahead. The tile's objects are
/// reused: re-enabling resets obstacles, and enemies are revived by Enemyborn.
/// </summary>
public class Tileman : MonoBehaviour {

	public GameObject[] obstacles;
	public GameObject[] buildings;
	public GameObject[] enemys;
	Vector3[] enemyplace;

	void Awake () {
		// Where the tile first held each enemy, so a revived enemy starts there again.
		enemyplace=new Vector3[enemys.Length];
		for(int i=0;i<enemys.Length;i++){enemyplace[i]=enemys[i].transform.localPosition;}
	}
	void CreateObstacle () {
		Enableone(obstacles);
	}
	void CreateBuilding () {
		Enableone(buildings);
	}
	void DestroyCollectable () {
		for(int i=0;i<transform.childCount;i++)
		{
			if(transform.GetChild(i).tag=="collectable"){Destroy(transform.GetChild(i).gameObject);}
		}
	}
	void CreateEnemy () {
		int i=Enableone(enemys);
		enemys[i].transform.localPosition=enemyplace[i];
		enemys[i].SendMessage("Enemyborn");
	}
	void DestroyEnemy () {
		foreach(GameObject enemy in enemys){enemy.SetActive(false);}
	}
	/// <summary>
	/// Turns all off and one, chosen at random, on again, so its OnEnable runs anew.
	/// </summary>
	int Enableone (GameObject[] set) {
		int one=Random.Range(0, set.Length);
		foreach(GameObject g in set){g.SetActive(false);}
		set[one].SetActive(true);
		return one;
	}
}
