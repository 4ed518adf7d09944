/*
 * Turns touches in two screen zones into left and right presses on TouchControl, and only stays on
 * when the mobile control setting is 2; movement also needs MoveShip on this object to allow it.
 */
using UnityEngine;

public class SFPad2 : MonoBehaviour {

	private TouchControl touchCtrl;

	void Start () {

		if (PlayerPrefsManager.GetMobileCtrl() != 2) {
			Destroy(this);
		}

		touchCtrl = FindObjectOfType<TouchControl>();

	}

	void OnGUI () {

		Debug.Log("Using pad 2");

		// Left spans x from 0.5 to 0.70875 of the width and right from 0.7075 to 0.91625, both
		// with y from half to full height, so a thin strip sets both.
		Rect left =  new Rect(1*(Screen.width/2),1*(Screen.height/2),0.4175f*(Screen.width/2),1*(Screen.height/2));
		Rect right =  new Rect(0.7075f*Screen.width,1*(Screen.height/2),0.4175f*(Screen.width/2),1*(Screen.height/2));

		if(Input.touchCount > 0 && GetComponent<MoveShip>().canMove)
		{

			for(int i = 0; i < Input.touchCount; i++) {

				if(right.Contains(Input.GetTouch(i).position))
				{	
				
					touchCtrl.moveRightPress();
					Debug.Log("RIGHT");

				}
	
				if(left.Contains(Input.GetTouch(i).position))
				{

					touchCtrl.moveLeftPress();
					Debug.Log("LEFT");
					
				}

				// Any ending touch zeroes horizontal input; a held finger re-presses on its own
				// pass or the next call.
				if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					touchCtrl.moveRightRelease();
					touchCtrl.moveLeftRelease();
				}
			}
		}
		
	}
}
