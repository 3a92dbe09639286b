/*
 * Ends the comic through the assigned ABController when exactly six fingers touch the screen or
 * when Skip is called.
 */
using UnityEngine;

public class SkipScene : MonoBehaviour {
	[SerializeField] private ABController m_abController;

	void Update () {
		if (Input.touchCount == 6) {
			m_abController.EndComic();
		}
	}

	public void Skip () {
		m_abController.EndComic ();
	}
}
