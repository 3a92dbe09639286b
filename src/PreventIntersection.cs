/*
 * While this object touches other colliders, it pushes each contacted rigidbody sideways, against
 * the x of the contact normal, scaled by forceMultiplier.
 */
using UnityEngine;

public class PreventIntersection : MonoBehaviour
{
    [SerializeField]
    private float forceMultiplier = 10;

    private void OnCollisionStay2D(Collision2D collision)
    {
        Vector2 newForce = new Vector2();

        for (int i = 0; i < collision.contacts.Length; i++)
        {
            ContactPoint2D contact = collision.contacts[i];

            // The vertical force stays 0; a normal of (1, 0) with multiplier 10 gives (-10, 0).
            newForce.x = -contact.normal.x * forceMultiplier;

            // A static collider (ground, wall) has no body to push.
            Rigidbody2D body = contact.collider.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                body.AddForceAtPosition(newForce, contact.point);
            }
        }
    }
}
