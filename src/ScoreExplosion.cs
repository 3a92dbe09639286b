using UnityEngine;

/// <summary>
/// This script recieves the scoreValue of the destroyed block and shows it as an explosion.
/// It's only about showing.
/// </summary>
public class ScoreExplosion : ParticleExplosion
{
	[SerializeField]
	public SpriteRenderer sprite;

	[SerializeField]
	public Color ScoreColor = Color.white;

	#region MAIN_SCRIPT

	/// <summary>
	/// Replaces the base Awake; the colour is set once, not on each pooled respawn.
	/// </summary>
	protected override void Awake()
	{
		if (sprite == null)
		{
			// Falls back to a renderer on this object; without one, no colour is set.
			sprite = gameObject.GetComponent<SpriteRenderer>();
		}

		if (sprite != null)
		{
			sprite.color = ScoreColor;
		}
	}

	#endregion //MAIN_SCRIPT
}
