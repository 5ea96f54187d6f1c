/*
 * A stand-in for the SuperTextMesh text asset: a component that holds the text it would draw.
 */
using UnityEngine;

public class SuperTextMesh : MonoBehaviour
{
	public string text = "";
}

namespace UnityEngine.UI
{
	/// <summary>
	/// An empty placeholder, so that the scripts' `using UnityEngine.UI;` compiles.
	/// </summary>
	public static class Placeholder
	{
	}
}
