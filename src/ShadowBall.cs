/*
 * Draws a ball's shadow. Each frame it sits under the ball's x at a fixed height and narrows as
 * the ball rises. It hides when the ball is gone or the HideBallShadow preference is 1.
 */
using UnityEngine;

public class ShadowBall : MonoBehaviour {
    [SerializeField] private GameObject ball;
    [SerializeField] [Range(0.2f, 0.5f)] private float height;

    private SpriteRenderer sprite;
    private Transform posBall;

    void Awake() {
        posBall = ball.transform;
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

     void Start () {
           if(PlayerPrefs.GetInt("HideBallShadow")==1)
            {
                sprite.enabled = false;
            }

     }
     
    void OnEnable() {
        posBall = ball.transform;
    }
    
		/// <summary>
		/// Marks the configured shadow height in the Scene view.
		/// </summary>
		void OnDrawGizmos() {
				
				Vector3 pos = transform.position;
				pos.y = height;
				Gizmos.color = Color.yellow;
				Gizmos.DrawWireSphere (pos, 0.0125f);
		}
    void Update() {

        if(ball == null) {
            if (sprite.enabled) {
                sprite.enabled = false;
            }
            return;
        }
        else if (!sprite.enabled && PlayerPrefs.GetInt("HideBallShadow") != 1) {
            sprite.enabled = true;
        }
			
				// Width falls from 0.05 at ball height 0 to 0.036 at height 2 and bottoms out at
				// 0.02 from about 4.3 up; negative heights stay at 0.05.
				transform.localScale = new Vector3 (Mathf.Clamp (posBall.position.y * -0.007f + 0.05f, 0.02f, 0.05f), transform.localScale.y, 1);
        transform.position = new Vector3(posBall.position.x, height, 0);
        transform.rotation = Quaternion.identity;
    }

}
