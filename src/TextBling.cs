/*
 * A floating score label: it shows its text, drifts up or down, and destroys itself when its life
 * span runs out.
 */
using UnityEngine;

public class TextBling : MonoBehaviour
{
	public float floatSpeed = 1f;
	public float lifeSpan = 1f;
	private Vector3 drift;
	private SuperTextMesh blingText;

	void Awake ()
	{
		blingText = GetComponent<SuperTextMesh> ();
	}

	void Update ()
	{
		transform.position += drift * Time.deltaTime;
		lifeSpan -= Time.deltaTime;
		if (lifeSpan <= 0f) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// floatUp makes the label drift up; false leaves the drift as it is.
	/// </summary>
	public void SetUIText (string text, bool floatUp)
	{
		blingText.text = text;
		if (floatUp) {
			drift = new Vector3 (0f, floatSpeed);
		}
	}

	public void FloatDown ()
	{
		drift = new Vector3 (0f, -floatSpeed);
	}

	public void SetLifeSpan (float seconds)
	{
		lifeSpan = seconds;
	}
}
