/*
 * Each call to Randomize gives a cloud a random sprite and size, and places it at a random height
 * on the left or right edge with a slow drift toward the other side.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Linq;       

public class Cloud : MonoBehaviour
{
    [SerializeField]
    private List<Sprite> sprites;

    private SpriteRenderer spriteRenderer;

    public void Randomize()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Random.Range with ints excludes the upper bound, so every sprite can be chosen; an empty
        // list throws here.
        spriteRenderer.sprite = sprites[Random.Range(0, sprites.Count)];

        // Let's randomize location:

        Vector2 pos = transform.position;
        // Random.value is in [0,1], so y lands between 2 and 8.
        pos.y = (Random.value * 6.0f + 2.0f);

        // Grab a copy of the velocity and only modify the component!
        Vector2 vel = GetComponent<Rigidbody2D>().velocity;

        if(Random.value > 0.5f)
        {
            pos.x = -2.0f;
            vel.x = Random.value * 0.1f;
        }
        else
        {
            pos.x = 5.0f;
            vel.x = -Random.value * 0.1f;
        }

        transform.position = pos;
        GetComponent<Rigidbody2D>().velocity = vel;
        Vector3 scale = transform.localScale;
        // Scale runs from 0 to 0.4 on x and y; z is kept.
        scale.x = scale.y = 0.4f * Random.value;
        transform.localScale = scale;
    }

}
