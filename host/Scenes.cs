using UnityEngine;
using UnityEngine.UI;

/// <summary>What every scene holds.</summary>
public static class Scenes
{
    /// <summary>The orthographic main camera, ten units tall, looking at the origin.</summary>
    public static Camera Camera()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographicSize = 5;
        return camera;
    }

    /// <summary>With --debug: the frame rate, in the top right corner of a canvas.</summary>
    public static void FrameRate(Transform canvas)
    {
        Text fps = Ui.Text(canvas, "FPS", "", 280, 620);
        fps.gameObject.AddComponent<FPS>().Set("m_text", fps);
    }
}
