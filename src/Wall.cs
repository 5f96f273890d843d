using UnityEngine;

public class Wall : MonoBehaviour {

	void Start () {	
		//Randomizes wall size
		transform.localScale = new Vector3(transform.localScale.x * Random.Range (.6f, 1f), transform.localScale.y * Random.Range(.6f, 1.8f), transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
