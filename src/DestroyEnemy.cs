using UnityEngine;
using System.Collections;

public class DestroyEnemy : MonoBehaviour {

	public GameObject gameobject;
	private Transform from, to;
	private float rotationoffset = 0.01f;
	private bool isKnockedDown;
	private float speed = 20;
	void Start () {
		// The coroutine runs to its first yield inside StartCoroutine, so hoMove is disabled at
		// once and turned back on after 9 seconds.
		StartCoroutine (WaitForHomove(9));
		isKnockedDown = false;
		Debug.Log ("Start "+isKnockedDown);
	}

	IEnumerator WaitForHomove(float waitTime){
		gameobject.GetComponent<hoMove> ().enabled = false;
		yield return new WaitForSeconds(waitTime);
		gameobject.GetComponent<hoMove> ().enabled = true;

	}
	void FixedUpdate()
	{
		// rotation.x is a quaternion component, not degrees. The enemy turns back upright while it
		// is above zero and isKnockedDown is clear.
		if (gameobject.transform.rotation.x>0 && isKnockedDown!=true) {
			Debug.Log ("isKnockedDown :  "+isKnockedDown);
			gameobject.transform.Rotate(-Vector3.right*speed*Time.deltaTime);
		}
	}
	IEnumerator WaitAndPrint(float waitTime) {
		// While isKnockedDown is set, FixedUpdate leaves a fallen enemy lying down. Clearing it after
		// waitTime lets it rise.
		isKnockedDown = true;
		Debug.Log(isKnockedDown);
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		Debug.Log(isKnockedDown);
			
		yield return new WaitForSeconds(waitTime);
		print("Rise Up ");
		isKnockedDown = false;
	}
	private void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="Bullet")
		{
			gameobject.transform.Rotate (new Vector3(90,0,0));
			// The counter only grows up to TotalEnemies. Further hits knock the enemy down but
			// leave the count alone.
			if (GameController.CurrEnemyNumber < GameController.TotalEnemies) {
				GameController.PrevEnemyNumber = GameController.CurrEnemyNumber;
				GameController.CurrEnemyNumber = GameController.CurrEnemyNumber+1;
				Debug.Log ("Current Enemy Number "+GameController.CurrEnemyNumber);
			}
			
		 StartCoroutine (WaitAndPrint (2));
		}
	}

}
