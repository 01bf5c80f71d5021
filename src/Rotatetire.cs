using UnityEngine;

/// <summary>
/// Sits on each tyre of the bike and spins it while a run is on; Playercntl sets runbike.
/// </summary>
public class Rotatetire : MonoBehaviour {

	public static bool runbike;

	// Update is called once per frame
	void Update () {
		if(runbike)
		{
			transform.Rotate(Vector3.right*720f*Time.deltaTime);
		}
	}
}
