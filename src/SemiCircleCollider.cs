/*
 * Stores serialized shape values (offset, polygon width and height, a step count and an angle
 * limited to π/2..π) and has no behaviour of its own.
 */
using UnityEngine;

public class SemiCircleCollider : MonoBehaviour
{
    public Vector2 offset = Vector2.zero;

    [HideInInspector]
    public float polygonWidth = 2;
    [HideInInspector]
    public float polygonHeight = 5;
    [HideInInspector]
    public int steps = 13;
    [HideInInspector]
    [Range( Mathf.PI / 2.0f, Mathf.PI)]
    public float colliderAngle = (Mathf.PI/2.0f);
}
