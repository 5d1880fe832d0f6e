using UnityEngine;
using System.Collections;

public class mainmenuAnimationController : MonoBehaviour {

	public GameObject enemy;
	public bool isShoot;
	public GameObject muzzle;
	// Use this for initialization
	void Start () {
		// One coroutine, started once, flips the flag every five seconds.
		StartCoroutine (AnimationChange());
	}
	
	// Update is called once per frame
	void Update () {
		if (!isShoot) {
			enemy.animation.CrossFade ("Sniper_Shooting_Stand 1");
			muzzle.gameObject.SetActive(true);
		}
		if (isShoot) {
			enemy.animation.CrossFade ("Sniper_Aiming_Stand");
			muzzle.gameObject.SetActive(false);
		}
	}

	IEnumerator AnimationChange()
	{
		while (true) {
			yield return new   WaitForSeconds(5.0f);
			if (isShoot) {
				isShoot = false;
			}else if (!isShoot) {
				isShoot = true;
			}
		}
	}

}
