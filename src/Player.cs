/*
 * A flipper that is pulled back while the screen or Space is held and launched along its local up
 * axis when released. A small state machine runs normal, pullingBack, pushingForward and
 * returnToNormal in that order. Holding longer than chargeToSuperMax shows an outline and, on
 * release, triggers a hitstop and sets superHit until the push ends. Other scripts read Shooting
 * and GetSuperHit, and can disable input or supercharging.
 */
using UnityEngine;

public		class Player : MonoBehaviour
{
	public AudioClip[] ShotSounds;
	private	Renderer rend;
	private	Rigidbody2D rb2d;
	enum States
	{
		normal,
		pullingBack,
		pushingForward,
		returnToNormal
	}
	private States myState;
	/// <summary>
	/// Static and refilled by each Awake; only the first entry plays the shot sound, so flippers
	/// released together make one sound.
	/// </summary>
	private static GameObject[] players;
	private SpriteRenderer spriteRenderer;
	private Vector3 startPos;
	private float startRot;
	private Vector3 pullBackPos;
	private Vector3 pushPos;
	private float pullBackAmount=1.2f;
	private float pushAmount=0.5f;
	private float pushForce=40f;
	private float chargeToSuperTimer=0;
	private float chargeToSuperMax=0.25f;
	private bool superHit=false;
	private bool superChargeable=true;
	private bool interactive=true;
	// Use this for initialization
	void Awake ()
	{
		players = GameObject.FindGameObjectsWithTag ("Player");
		rb2d = GetComponent<Rigidbody2D> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
		rend=GetComponent<Renderer>();
		// The outline width doubles as the charge indicator: 0 when uncharged and 0.25 once
		// supercharged.
		rend.material.shader=Shader.Find ("Super Text Mesh/User/16 Pass Outline No Tint");
		rend.material.SetFloat ("_OutlineWidth", 0f);
		rend.material.SetTexture ("_MaskTex", spriteRenderer.sprite.texture);
		startPos = transform.position;
		startRot = rb2d.rotation;
		// Rest, pull-back (1.2 units behind) and push (0.5 units ahead) positions are fixed at
		// Awake along the starting up axis.
		pullBackPos = startPos + transform.up * -pullBackAmount;
		pushPos = startPos + transform.up * pushAmount;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PauseGame.paused) {
			return;
		}
		// Rotation is forced back to the start angle every frame so collisions cannot turn the
		// flipper.
		rb2d.rotation=startRot;
		bool holding=false;
		if (interactive) {
			if (Input.touchCount > 0) {
				var t = Input.touches [0];
				if (Input.touchCount > 0) {
					// Holding counts only in normal or pullingBack, so input during a push or a
					// return is ignored until the flipper is back at rest.
					if (myState == States.normal || myState == States.pullingBack) {
						if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase==TouchPhase.Moved) {	
							holding = true;
						}
					}
				}
			}
			if (Input.GetKey (KeyCode.Space)) {
				if (myState == States.normal || myState == States.pullingBack) {	
					holding = true;
				}
			}
		}
		if (holding==true) {
			// Eases 10% of the remaining way toward the pull-back point each frame and zeroes
			// velocity so physics does not fight the pull.
			transform.position = Vector3.Lerp (transform.position, pullBackPos, 0.1f);
			rb2d.velocity = new Vector2(0,0);
			myState = States.pullingBack;
			chargeToSuperTimer += Time.deltaTime;
			if (chargeToSuperTimer > chargeToSuperMax && superChargeable) {
				rend.material.SetFloat ("_OutlineWidth", 0.25f);
			}
		} else {
			// Release after more than 0.25 seconds of charging triggers the hitstop; superHit
			// stays true until the push is stopped below.
			if (chargeToSuperTimer > chargeToSuperMax&&superChargeable) {
				Camera.main.GetComponent<Hitstop> ().Stop ();
				superHit = true;
			}
			chargeToSuperTimer = 0;
			float maxDistance=Vector3.Distance(startPos,pushPos);
			float distanceFromPullBack=Vector3.Distance(pullBackPos,transform.position);
			float distanceToPush=Vector3.Distance(transform.position,pushPos);
			float distanceFromStart=Vector3.Distance (transform.position, startPos);
			if (myState == States.pullingBack) {
				// The launch is a velocity of 40 units per second along up, not a position move.
				rb2d.velocity= transform.up *pushForce;
				Camera.main.GetComponent<Kickback> ().Kick (new Vector3 (0, 7, 0));
				if (gameObject == players [0]) {
					Camera.main.GetComponent<SoundManager> ().RandomizeSfx (0.25f, 0.7f, 1.1f, ShotSounds);	
				}
				myState = States.pushingForward;

			} else if (myState == States.pushingForward && distanceFromStart >= maxDistance && distanceFromPullBack> distanceToPush) {
				rb2d.velocity = new Vector2 (0, 0);
				rend.material.SetFloat ("_OutlineWidth", 0);
				superHit = false;
				myState = States.returnToNormal;
			} else if (myState == States.returnToNormal) {
				// Halves the gap to rest each frame and counts as back at rest within 0.1 units.
				transform.position = Vector3.Lerp (transform.position, startPos, 0.5f);
				if (Vector3.Distance (transform.position, startPos) < 0.1f) {
					myState = States.normal;
				}
			}
		}
	}

	public bool Shooting ()
	{
		if (myState == States.pushingForward) {
			return true;
		} else {
			return false;
		}
	}
	public bool GetSuperHit(){
		return superHit;
	}
	/// <summary>
	/// Draws two 3-unit guide lines that turn with the flipper, magenta 0.6 below its centre and
	/// green 0.43 above.
	/// </summary>
	void OnDrawGizmosSelected ()
	{
		Vector3 lineLeft;
		Vector3 lineRight;
		float lineLength = 1.5f;
		float lineHeight = 0.6f;
		lineLeft = new Vector3 (transform.position.x - lineLength, transform.position.y-lineHeight, transform.position.z);
		lineRight = new Vector3 (transform.position.x + lineLength, transform.position.y-lineHeight, transform.position.z);
		Vector3 direction = transform.position - lineLeft;
		Vector3 direction2= transform.position - lineRight;

		float angle = transform.eulerAngles.z;
		Quaternion rotation = Quaternion.Euler (0f, 0f, angle);
		Vector3 left = transform.position - rotation * direction;
		Vector3 right = transform.position - rotation * direction2;
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine (left,right);
		lineLeft = new Vector3 (transform.position.x - lineLength, transform.position.y+0.43f, transform.position.z);
		lineRight = new Vector3 (transform.position.x + lineLength, transform.position.y+0.43f, transform.position.z);
		direction = transform.position - lineLeft;
		direction2= transform.position - lineRight;
		angle = transform.eulerAngles.z;
		rotation = Quaternion.Euler (0f, 0f, angle);
		left = transform.position - rotation * direction;
		right = transform.position - rotation * direction2;
		Gizmos.color = Color.green;
		Gizmos.DrawLine (left,right);
	}
	/// <summary>
	/// With input off, a flipper already pulled back still launches and returns, because only the
	/// holding check is skipped.
	/// </summary>
	public void SetInteractive(bool set){
		interactive=set;
	}
	public void SetSupercharable(bool set){
		superChargeable = set;
		}
}
