using UnityEngine;

/// <summary>
/// The trail behind a ball. A fallen ball is kept until its trail has left the screen.
/// </summary>
public class BallTrailRenderer : MonoBehaviour
{
	/// <summary>
	/// True while the ball is active and its trail is in view.
	/// </summary>
	public bool IsVisible()
	{
		Renderer trail = GetComponent<Renderer>();
		return gameObject.activeInHierarchy && trail != null && trail.isVisible;
	}
}
