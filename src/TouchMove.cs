/*
 * Moves the player ship from touch input through its Rigidbody2D and keeps it inside the play area
 * limits held by globalVars. Start reads the ship's base speed from WpnDataManager's upgrade
 * tables, adds a boost when a special upgrade is unlocked, and sets the padding from the renderer
 * size. FixedUpdate then moves the body every physics step while canMove is true. StopMovement
 * sets the speed to zero for a while, and a coroutine puts the saved speed back.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour
{
    public float moveSpeed;
    public float xPadding;
    public float yPadding;
    public string haxis;
    public string vaxis;
    public bool canMove = true;
    Vector2 dest = Vector2.zero;

    WpnDataManager wpnDataManager;

    Rigidbody2D rBody;

    void Start()
    {
        wpnDataManager = FindObjectOfType<WpnDataManager>();
        rBody = GetComponent<Rigidbody2D>();
        dest = transform.position;
        // Padding is half the sprite's width and height, so the clamp in move keeps the whole
        // sprite inside the area, not just its centre; these assignments overwrite any values set
        // in the inspector.
        xPadding = GetComponent<Renderer>().bounds.size.x / 2;
        yPadding = GetComponent<Renderer>().bounds.size.y / 2;
        getSpeed();
    }

    void FixedUpdate()
    {
        move();
    }

    void getSpeed()
    {
        // shipType is used as 1-based, so type 1 reads row 0; column 2 of shipUpgrades gives the
        // index into that ship's speed array.
        int shipIndexIn = GetComponent<PlayerShip>().shipType - 1;
        int index = (wpnDataManager.shipUpgrades[shipIndexIn, 2]);
        moveSpeed = wpnDataManager.shipStats[shipIndexIn].speed[index];
        // The boost runs after the base speed is read, so it scales the upgraded value.
        checkKineticDrive();
    }

    void checkKineticDrive()
    {
        int kineticDriveIndex = 22;
        bool isUnlocked = wpnDataManager.spcUpgrades[kineticDriveIndex];
        if (isUnlocked)
        {
            // Entry 22 of spcUpgrades adds 15 percent; a speed of 10 becomes 11.5.
            float boost = moveSpeed * 15 / 100;
            moveSpeed += boost;
        }
    }

    void move()
    {
        Vector2 dir = new Vector2(TouchControl.touchMoveHor, TouchControl.touchMoveVer);
        if (canMove == true && dir != Vector2.zero)
        {
            float hInput = TouchControl.touchMoveHor;
            float vInput = TouchControl.touchMoveVer;
            if (hInput != 0)
            {
                vInput = 0;
            }
            else if (vInput != 0)
            {
                hInput = 0;
            }


            // dir is not normalised, so the step scales with the touch values; with speed 5, dir
            // (1,0) and a 0.02 s step the ship moves 0.1 units right.
            Vector2 newPos = rBody.position + dir * moveSpeed * Time.deltaTime;
            // The destination is clamped before MovePosition, so the ship stays inside the bounds.
            float new_X = Mathf.Clamp(newPos.x, globalVars.Instance.minX + xPadding, globalVars.Instance.maxX - xPadding);
            float new_Y = Mathf.Clamp(newPos.y, globalVars.Instance.minY + yPadding, globalVars.Instance.maxY - yPadding);
            rBody.MovePosition(new Vector2(new_X, new_Y));
        }
    }

	bool valid(Vector2 dir)
	{
		Vector2 pos = transform.position;
		dir *= 1.15f;
		RaycastHit2D hitInfoOne = Physics2D.Linecast(pos + dir, pos);
		return hitInfoOne.collider == GetComponent<Collider2D>();
    }

    /// <summary>
    /// The speed is saved before zeroing so the coroutine restores it after stopTime; a second call
    /// while stopped saves zero, so it restores nothing and the first call's restore stands.
    /// </summary>
    public void StopMovement(float stopTime)
    {
        float restoreSpeed = moveSpeed;
        moveSpeed = 0;
        if (restoreSpeed > 0)
            StartCoroutine(RestoreMovement(stopTime, restoreSpeed));
    }

    System.Collections.IEnumerator RestoreMovement(float time, float speed)
    {
        // WaitForSeconds counts scaled time, so a lowered Time.timeScale makes the stop last
        // longer in real time.
        yield return new WaitForSeconds(time);
        moveSpeed = speed;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
        }
    }

    void PushAnimation()
    {

    }
}
