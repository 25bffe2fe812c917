using UnityEngine;

/// <summary>
/// The public method doesn't need the containing class
/// to be a MonoBehaviour.
/// </summary>
public static class ColorExtension
{
	/// <summary>
	/// Color is a struct, so this returns a changed copy and the caller's colour keeps its alpha.
	/// </summary>
	public static Color ChangeAlpha (this Color c, float newValue)
	{
		c.a = newValue;
		return c;
	}
	
}
