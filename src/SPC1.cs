/*
 * Removes itself unless the mobile control setting is 1; otherwise it drives the missile trigger
 * on TouchControl from the touch count and where touches land.
 */
using UnityEngine;

public class SPC1 : MonoBehaviour {

	private TouchControl touchCtrl;

	void Start () {

		if (PlayerPrefsManager.GetMobileCtrl() != 1) {
			Destroy(this);
		}

		touchCtrl = FindObjectOfType<TouchControl>();

	}

	void OnGUI () {

		Rect fire =  new Rect(0*Screen.width,0.85f*Screen.height,Screen.width,Screen.height*0.15f);

		// Covers the whole screen, so four or more touches only log, whatever their position.
		Rect bomb =  new Rect(0,0,Screen.width, Screen.height);


		if(Input.touchCount > 0)
		{

			for(int i = 0; i < Input.touchCount; i++) {

				if(bomb.Contains(Input.GetTouch(i).position) && Input.touchCount >= 4)
				{

					Debug.Log("BOMB");

				}
			
				// Fires only with exactly two touches and one of them in the strip with y from
				// 0.85 of the height to the top.
				if(fire.Contains(Input.GetTouch(i).position) && Input.touchCount == 2)
				{
					touchCtrl.fireMissilePress();
					Debug.Log("MISSILE FIRED");
				}

				// Any touch ending releases, wherever it ends and however many touches there are.
				if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					touchCtrl.fireMissileRelease();
				}
			}
		}
		
	}
}
