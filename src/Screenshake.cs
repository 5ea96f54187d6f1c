/*
 * Jolts its object briefly around its rest position; a shake that comes during another only
 * makes it last longer. Shake and ShakeMe are the same shake.
 */
using UnityEngine;

public class Screenshake : MonoBehaviour
{
	public float shakeTime = 0.2f;
	public float shakeAmount = 0.1f;
	private float shakeTimer;
	private Vector3 restPos;

	void Update ()
	{
		if (shakeTimer <= 0f) {
			return;
		}
		shakeTimer -= Time.deltaTime;
		transform.position = shakeTimer > 0f ?
			restPos + new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount)) : restPos;
	}

	public void Shake ()
	{
		if (shakeTimer <= 0f) {
			restPos = transform.position;
		}
		shakeTimer = shakeTime;
	}

	public void ShakeMe ()
	{
		Shake ();
	}
}
