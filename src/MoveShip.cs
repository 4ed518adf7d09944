using UnityEngine;

/// <summary>
/// Moves the player ship sideways from the configured input axis, at a speed read from the ship's
/// purchased speed tier.
/// </summary>
public class MoveShip : MonoBehaviour {

	//Vars
	public float speed;                                              //Velocidad del movimiento.
	public float padding;                                            //Distancia de la nave al borde de la camara.
	public float mobileSpeedBonus;                                   //Modificador de velocidad para los mobiles.
	public string haxis;                                             //Ajuste de input / eje horizontal.
	public string vaxis;                                             //Ajuste de input / eje vertical.
	public bool canMove = true;                                      //Permiso para habilitar/deshabilitar los comandos de movimiento.

	//Private vars
	private WpnDataManager wpnDataManager;
	private Rigidbody2D rBody;
	private scoreManager scoreManager;
	private LevelManager levelManager;
	private PlayerManager playerManager;
	
	//Initialization.
	void Start () {

		//Inicializar/asignar componentes.
		wpnDataManager = FindObjectOfType<WpnDataManager>();
		rBody = GetComponent<Rigidbody2D>();

		getSpeed();

		scoreManager = GameObject.Find("creditsText").GetComponent<scoreManager>();

		//levelManager config
		levelManager = FindObjectOfType<LevelManager>();

		//playerManager config
		playerManager = FindObjectOfType<PlayerManager>();
	}

	//Update.
	void FixedUpdate () {

		moveShip();
		
	}
	
	//The speed is stored in the wpnDataManager, so we have to unpack it.
	void getSpeed () {
	
		// shipType is 1-based, so ship 1 reads row 0. Column 2 of shipUpgrades holds the speed
		// tier that indexes that ship's speed table.
		int speedTier = wpnDataManager.shipUpgrades[GetComponent<PlayerShip>().shipType-1,2];
		speed = wpnDataManager.shipStats[GetComponent<PlayerShip>().shipType-1].speed[speedTier];
		
		checkKineticDrive ();
	}
	
	void checkKineticDrive () {
	
		// Index 22 of spcUpgrades is the kinetic drive flag.
		int upgID = 22;
		bool kineticDrive = wpnDataManager.spcUpgrades[upgID];
		if (kineticDrive) {
			// Adds 15 percent; for example, a base speed of 10 becomes 11.5.
			speed += speed*0.15f;
		}
	}

	void moveShip () {

		// Only the horizontal axis feeds the movement vector, so the ship only moves sideways.
		Vector2 movement = new Vector2(Input.GetAxisRaw(haxis), 0);

		//Permiso para mover.
		if(canMove && movement != Vector2.zero) {
			
		//Ejecutar movimiento.

			float horizMove = Input.GetAxisRaw(haxis);
			float vertMove = Input.GetAxisRaw(vaxis);

			if (horizMove != 0) {
				vertMove = 0;
			}
			else if (vertMove != 0) {
				horizMove = 0;
			}

			// The step is speed times the frame delta.
			Vector2 newPos = rBody.position + movement * speed * Time.deltaTime;

			// Clamping keeps the ship at least padding units inside the globalVars bounds; with
			// minX -8 and padding 1, x can go no lower than -7.
			float newX = Mathf.Clamp(newPos.x, globalVars.Instance.minX + padding, globalVars.Instance.maxX - padding);
			float newY = Mathf.Clamp(newPos.y, globalVars.Instance.minY + padding,globalVars.Instance.maxY - padding);

			// MovePosition keeps the physics body in step with the move.
			rBody.MovePosition(new Vector2(newX, newY));
		}


	}
}
