using UnityEngine;
using System.Collections;

public class DestroyEnemy : MonoBehaviour {

	public GameObject gameobject;
	private Transform from, to;
	private float rotationoffset = 0.01f;
	private bool flag1;
	private float speed = 20;
	void Start () {
		// The coroutine runs to its first yield inside StartCoroutine, so hoMove is disabled at
		// once and turned back on after 9 seconds.
		StartCoroutine (WaitForHomove(9));
		flag1 = false;
		Debug.Log ("Start "+flag1);
	}

	IEnumerator WaitForHomove(float waitTime){
		gameobject.GetComponent<hoMove> ().enabled = false;
		yield return new WaitForSeconds(waitTime);
		gameobject.GetComponent<hoMove> ().enabled = true;

	}
	void FixedUpdate()
	{
		// rotation.x is a quaternion component, not degrees. The enemy turns back upright while it
		// is above zero and flag1 is clear.
		if (gameobject.transform.rotation.x>0 && flag1!=true) {
			Debug.Log ("flag1 :  "+flag1);
			gameobject.transform.Rotate(-Vector3.right*speed*Time.deltaTime);
		}
	}
	IEnumerator WaitAndPrint(float waitTime) {
		// While flag1 is set, FixedUpdate leaves a fallen enemy lying down. Clearing it after
		// waitTime lets it rise.
		flag1 = true;
		Debug.Log(flag1);
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		Debug.Log(flag1);
			
		yield return new WaitForSeconds(waitTime);
		print("Rise Up ");
		flag1 = false;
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
