using UnityEngine;

 
/// <summary>
/// Recycles a fixed pool of four tile objects ahead of the player and decides per tile whether it
/// gets an enemy or a bridge.
/// </summary>
public class Levelman : MonoBehaviour 
{
	public Transform playermain;
	public Transform[] tiles;
	public Transform[] obstacles;
	public float[] place;
	public Transform[] enemys;
	public float[] enemyplace;
	public static int enemyrate=1;
	public static int enemybikerate=8;
	public Transform[] collectables;
	private int tileindex=3;
	public GameObject[] tile;
	public Transform bridge;
	public GameObject[] item;
	public GameObject lifesaver;
	
	private GameObject desobject;
	private Transform newtile;
	private float nexttiledis;
	private float enemyratedis;
	private int itemsrate=0;
	
	// Use this for initialization
	void Start () 
	{
		if(!PlayerPrefs.HasKey("lifesaverspawner"))
		{ PlayerPrefs.SetInt("lifesaverspawner",0);}
	}
	void FixedUpdate()
	{
		
		if(playermain.position.z>nexttiledis)
		{
			// Each recycled tile is placed 100 units past this threshold, so the tile is ready
			// well before the player reaches it.
			nexttiledis+=50f;
			if(enemybikerate>3)
			{
				// enemybikerate only falls to 3, and each step pushes the next step further away:
				// going from 8 to 7 adds 300, from 7 to 6 adds 600.
				if(playermain.position.z>enemyratedis)
				{
					enemybikerate--;
					enemyratedis+=(8-enemybikerate)*300f;
					Debug.Log("enemybike rate= "+enemybikerate);
				}
			}
		  CreateTile();
		}
	}
	void Destroyit() // HA! PUN INTENDED ;)
	{
		GameObject.Destroy(desobject);
	}

	private void CreateTile()
	{

		newtile=tile[tileindex].transform;
		newtile.position=new Vector3(0f,0f,nexttiledis+100f);
	
		// itemsrate cycles 0..10 and the lifesaverspawner counter cycles 0..200, once per tile; an
		// item comes when itemsrate reaches 10 and a lifesaver when the counter reaches 200. The
		// counter is stored in PlayerPrefs, so its count carries across sessions.
		if(itemsrate==10){itemsrate=0;}else{itemsrate++;}
		if(itemsrate==10){CreateItem();}
		if(PlayerPrefs.GetInt("lifesaverspawner")==200){PlayerPrefs.SetInt("lifesaverspawner",0);}else{PlayerPrefs.SetInt("lifesaverspawner",PlayerPrefs.GetInt("lifesaverspawner")+1);}
		if(PlayerPrefs.GetInt("lifesaverspawner")==200){CreateLivesaver();}
		// Test to see if it can create a normal tile or a bridge..
		if (newtile.tag=="tile")
		{
			
			// Float range 1..enemybikerate; an enemy spawns when the value is at most 2, so a
			// lower rate makes enemies more likely. At 8 that is about 1 in 7.
			float value = Random.Range(1f, enemybikerate);
			

			// SendMessage requires the tile to carry a component with these method names, or Unity
			// logs an error.
			newtile.SendMessage("CreateObstacle");	//creates the actual tile
			newtile.SendMessage("CreateBuilding");
			if (value <= 2)
			{	Debug.Log("create enemyenemyrate = "+enemyrate);
				 newtile.SendMessage("DestroyCollectable");	
				 newtile.SendMessage("CreateEnemy");}
			else
			   {newtile.SendMessage("DestroyEnemy");
				newtile.SendMessage("DestroyCollectable");
				CreateCollectable();}
		}
		else
			CreateBridge();
		// Wraps tileindex over 0..3; the tile array is assumed to hold exactly four entries.
		if(tileindex==3){tileindex=0;}else{tileindex++;}
	}
	private void CreateCollectable()
	{
		// Rounding a float in 0..Length-1 makes the first and last lanes half as likely as the
		// middle ones.
		int lane=Mathf.RoundToInt(Random.Range(0f, place.Length-1f));
		for(int i=1;i<8;i++)
		{
			Transform colc=Instantiate(collectables[Mathf.RoundToInt(Random.Range(0f, collectables.Length-1f))],newtile.position,newtile.rotation) as Transform;
			colc.parent=newtile;
			// Places seven collectables 3 units apart, at 10, 13, ... 28 along the tile, all in
			// one lane.
			colc.Translate(Vector3.forward*((i*3)+7));
			colc.Translate(Vector3.right*place[lane]);
		}
	}
	private void CreateBridge()
	{
		// The tile's last bridge goes, so a reused tile holds one bridge only.
		Destroyit();
		Transform newbridge=Instantiate(bridge,newtile.position,newtile.rotation) as Transform;
		desobject=newbridge.gameObject;
		newbridge.parent=newtile;
		newbridge.Translate(Vector3.right*place[Mathf.RoundToInt(Random.Range(0f, place.Length-1f))]);
	}
	private void CreateItem()
	{
		GameObject itemc=item[Mathf.RoundToInt(Random.Range(0f, item.Length-1f))];
		itemc.SetActive(true);
		itemc.transform.position=new Vector3(place[Mathf.RoundToInt(Random.Range(0f, place.Length-1f))],0f,30+newtile.position.z);
	}
	private void CreateLivesaver()
	{
		lifesaver.SetActive(true);
		lifesaver.transform.position=new Vector3(place[Mathf.RoundToInt(Random.Range(0f, place.Length-1f))],0f,35+newtile.position.z);
		
	}
}
