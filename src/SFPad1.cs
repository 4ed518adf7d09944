using UnityEngine;

/// <summary>
/// Left and right touch zones, each a third of the screen wide and spanning 15 to 57.5 percent of
/// its height, drive TouchControl movement.
/// </summary>
public class SFPad1 : MonoBehaviour {

	private TouchControl touchCtrl;

	void Start () {
	
		touchCtrl = FindObjectOfType<TouchControl>();

	}

	void OnGUI () {

		Rect left =  new Rect(0*Screen.width,0.15f*Screen.height,Screen.width/3,Screen.height*0.425f);
		Rect right =  new Rect(0.667f*Screen.width,0.15f*Screen.height,Screen.width/3,Screen.height*0.425f);

		// Touches are ignored while MoveShip forbids movement.
		if(Input.touchCount > 0 && GetComponent<MoveShip>().canMove)
		{

			for(int i = 0; i < Input.touchCount; i++) {

				if(right.Contains(Input.GetTouch(i).position))
				{	
				
					touchCtrl.moveRightPress();
					Debug.Log("RIGHT");
				}

				//Reset
				// A touch ending anywhere releases, so one slid out of its zone does not leave the ship moving.
				if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					touchCtrl.moveRightRelease();
				}
			
				if(left.Contains(Input.GetTouch(i).position))
				{

					touchCtrl.moveLeftPress();
					Debug.Log("LEFT");
				}

				//Reset
				if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					touchCtrl.moveLeftRelease();
				}
			}
		}
		
	}
}
