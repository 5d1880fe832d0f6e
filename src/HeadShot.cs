using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class HeadShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity calls this only for non-trigger hits involving a Rigidbody.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		
		Debug.Log(" Head Shot ====== " +  collision.gameObject.name);
	}
}
