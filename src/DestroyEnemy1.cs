using UnityEngine;
using System.Collections;

public class DestroyEnemy1 : MonoBehaviour {

	public GameObject gameobject;
	private Transform minValue, maxValue;
	private float rotationoffset = 0.01f;
	void Start () {
		// The scene must hold an active object named EnemyHandle, because FixedUpdate uses it
		// every step.
		gameobject = GameObject.Find ("EnemyHandle");
	}
	void FixedUpdate()
	{
		Debug.Log ("gameObject : " + gameobject.name);
		// In FixedUpdate, deltaTime is the fixed step. At 0.02, t is 0.2: each step takes a fifth
		// of the way from the handle's own rotation to upright, so a hit's fall eases back up.
		gameobject.transform.localRotation = Quaternion.Slerp(gameobject.transform.localRotation, Quaternion.Euler (0, 0, 0), Time.deltaTime * 10);
	}
	IEnumerator WaitAndPrint(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		print("Rise Up ");
	}
	private void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="Bullet")
		{
			gameobject.transform.Rotate (new Vector3(90,0,0));
			StartCoroutine (WaitAndPrint (1));
		}
	}
}
