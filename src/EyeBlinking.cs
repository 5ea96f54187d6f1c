/*
 * Points a pair of pupils toward the nearest ghost each frame and closes the eyes when no ghost
 * has come within tooFarDistance for a while. The ghost list and the game-over flag are read from
 * GameManager's static fields. The eyes reopen, with a shake, as soon as a ghost comes close
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EyeBlinking : MonoBehaviour
{
	private GameObject pupils;
	private Vector3 pupilStartPos;
	private Animator animation;
	public float pupilLookDistance = 0.2f;
	/// <summary>
	/// Starts above nothingNearMax (5 &gt; 4), so the eyes close on the first frame that a ghost
	/// list exists unless a ghost is already within tooFarDistance, which resets this to 0.
	/// </summary>
	private float nothingNearTimer = 5f;
	private float nothingNearMax = 4f;
	public float tooFarDistance = 5f;
	// Use this for initialization
	void Start ()
	{
		pupils = transform.Find ("pupils").gameObject;
		pupilStartPos = pupils.transform.position;
		animation = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (GameManager.gameover == true) {
			return;
		}
		GameObject closestBall = null;
		float closestBallDistance = 999;
		if (GameManager.ballList == null) {
			return;
		}
		if (GameManager.ballList.Count == 0) {
			return;
		}
		foreach (GameObject ball in GameManager.ballList) {
			float distance = Vector3.Distance (ball.transform.position, transform.position);
			if (distance < closestBallDistance) {
				closestBallDistance = distance;
				closestBall = ball.gameObject;
			}
		}
		if (closestBall != null) {
			// MoveTowards from the captured rest position caps the pupil offset at
			// pupilLookDistance, and the 0.2 Lerp eases toward that point instead of snapping.
			Vector3 moveTowards = Vector3.MoveTowards (pupilStartPos, closestBall.transform.position, pupilLookDistance);
			pupils.transform.position = Vector3.Lerp (pupils.transform.position, moveTowards, 0.2f);

			if (closestBallDistance > tooFarDistance) {
				nothingNearTimer += Time.deltaTime;
			} else {
				nothingNearTimer = 0f;
			}
		}
		if (nothingNearTimer > nothingNearMax) {
			animation.SetBool ("EyesOpen", false);
		} else {
			// Opening only on the closed-to-open change makes the shake fire once per reopening,
			// not every frame.
			if (!animation.GetBool ("EyesOpen")) {
				animation.SetBool ("EyesOpen", true);
				GetComponent<ShakeOnImpact> ().ShakeMe ();
			}
		}
	}

	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine (new Vector3 (transform.position.x + tooFarDistance, transform.position.y, transform.position.z), new Vector3 (transform.position.x - tooFarDistance, transform.position.y, transform.position.z));
		Gizmos.DrawLine (new Vector3 (transform.position.x, transform.position.y - tooFarDistance, transform.position.z), new Vector3 (transform.position.x, transform.position.y + tooFarDistance, transform.position.z));
	}
}
