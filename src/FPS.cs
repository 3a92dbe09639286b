/*
 * Shows frames per second by counting frames over each updateInterval of unscaled real time and
 * dividing by the time that passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
	[SerializeField] private Text m_text;

	public float updateInterval = 0.5f;
	private double lastInterval;
	private int frames = 0;
	private float fps;

	void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	void Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval)
		{
			// For example, 30 frames in 0.5 s gives 60.00.
			fps = (float) (frames / (timeNow - lastInterval));
			frames = 0;
			lastInterval = timeNow;
		}
		m_text.text = string.Empty + fps.ToString("f2");
	}
}
