/*
 * Keeps the orthographic camera's horizontal extent fixed across aspect ratios and moves the
 * camera vertically, recomputing only when the screen size changes.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

[RequireComponent(typeof(Camera))]
public class VerticalCamera : MonoBehaviour
{
    [SerializeField] float horizontalSize;
    Vector2 screenOldSize;
    // Use this for initialization
    void Awake()
    {
        if (horizontalSize <= 0)
        {
            horizontalSize = GetComponent<Camera>().orthographicSize;
        }
        UpdateSize();
    }
    void Start()
    {
        UpdateSize();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateSize();
    }

    void UpdateSize()
    {
        // screenOldSize starts at zero, so the first call always recomputes.
        if (screenOldSize.x == Screen.width && screenOldSize.y == Screen.height)
        {
            return;
        }

        float ratio = (float)Screen.height / (float)Screen.width;
        GetComponent<Camera>().orthographicSize = horizontalSize * ratio;

        Vector3 pos = GetComponent<Camera>().transform.position;
        // Screen.width / 3 is integer division done before the cast: at 1080×1920 it gives 360, so
        // y = (1920 − 1440) / 360 / 2 + 2 ≈ 2.67, and with horizontalSize 5 the size is 5 ×
        // 1920/1080 ≈ 8.89.
        float callibration = (float)(Screen.width / 3);
        pos.y = ((float)(Screen.height) - callibration * 4) / callibration / 2 + 2;
        GetComponent<Camera>().transform.position = pos;

        screenOldSize.x = Screen.width;
        screenOldSize.y = Screen.height;
    }
}
