using UnityEngine;
using System.Collections;

public class mainmenuAnimationController : MonoBehaviour {

	public GameObject enemy;
	public bool isShoot;
	public GameObject muzzle;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Because a new coroutine starts every frame, the flag flips about five seconds after the
		// first frame and then keeps flipping every frame after that.
		if (!isShoot) {
			enemy.animation.CrossFade ("Sniper_Shooting_Stand 1");
			muzzle.gameObject.SetActive(true);
			StartCoroutine (AnimationChange());
		}
		if (isShoot) {
			enemy.animation.CrossFade ("Sniper_Aiming_Stand");
			muzzle.gameObject.SetActive(false);
			StartCoroutine (AnimationChange());
		}
	}

	IEnumerator AnimationChange()
	{
		yield return new   WaitForSeconds(5.0f);
		if (isShoot) {
			isShoot = false;
		}else if (!isShoot) {
			isShoot = true;
		}
	}

}
