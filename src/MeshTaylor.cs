/*
 * Builds a strip mesh along the x axis whose height follows an AnimationCurve, then reveals it
 * left to right by writing vertex alpha each frame from playbackPosition. Init pins the curve's
 * first and last keys to 0 and samples the curve in maxSegments steps. It skips samples whose
 * slope angle has turned less than minAngle, and emits two vertices per kept sample, offset by
 * thickness across the curve. DrawPath waits one second, then animates playbackPosition from 0 to
 * 1 over animationDuration seconds of real time; DrawedPath shows the whole strip at once. It also
 * runs in edit mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode] public class MeshTaylor : MonoBehaviour
{
    private float animationInit;
    public bool dontRecreate;
    [Range (0f, 1f)] public float playbackPosition = 1f;
    [Range (1, 254)] public int maxSegments = 127;
    /// <summary>
    /// The angle is in radians; the default of 18 degrees lies within the slider's range of 0 to
    /// 22.5 degrees.
    /// </summary>
    [Range (0f, 22.5f*Mathf.Deg2Rad)] public float minAngle = 18f*Mathf.Deg2Rad;
    public Mesh CurrentMesh{ get; private set;}

    private float animationDuration = 1.05f;
    public Color color = Color.red;
    public AnimationCurve curve = AnimationCurve.Linear (0f, 0f, 1f, 0f);
    [Range (0.05f, 0.15f)] public float thickness = 1f;
    public float length = 1f;
    [Range (0.01f, 0.5f)] public float blendLength = 0.1f;
    [Range (0f, 1f)] public float uvLength = 1f;


    public void Clamp ()
    {
        maxSegments = Mathf.Clamp (maxSegments, 1, 254);
    }

    public void Awake ()
    {
        Init ();
    }

    public void Update ()
    {
        UpdateColors ();
    }

    private void UpdateColors ()
    {
        // Relies on Init, called from Awake, having built CurrentMesh.
        var uv = CurrentMesh.uv;
        var colors = new Color[uv.Length];
        var l = 1 - blendLength;
        for (int i = 0; i < uv.Length; i++)
        {
            // u is the vertex U scaled by (1 - blendLength)/uvLength. Vertices with u below
            // playbackPosition - blendLength are opaque, those past playbackPosition are
            // transparent, and alpha fades linearly between. Example: blendLength 0.1, uvLength 1,
            // playbackPosition 0.5, U 0.5 gives u 0.45, a 0.05 and alpha 0.5. At playbackPosition
            // 1 every vertex is opaque.
            float u = uv [i].x * l / uvLength;
            float a = u - playbackPosition + blendLength;
            if (a < 0) {
                color.a = 1f;
            } else {
                if (a < blendLength) {
                    color.a = 1f - a / blendLength;
                } else {
                    color.a = 0f;
                }
            }
            colors [i] = color;
        }
        CurrentMesh.colors = colors;
    }

    public void OnDrawGizmosSelected ()
    {
        Gizmos.color = Color.white;
        Gizmos.matrix = transform.localToWorldMatrix;
        // Outlines a box from x 0 to length, 2*thickness high, with spheres of radius thickness at
        // both ends.
        var position = new Vector3(length*.5f, 0);
        var size = new Vector3(length, thickness*2);
        Gizmos.DrawWireCube (position, size); 
        Gizmos.DrawWireSphere (Vector3.zero, thickness); 
        Gizmos.DrawWireSphere (position*2, thickness);
    }

    IEnumerator UpdatePath ()
    {
        while (Time.realtimeSinceStartup < animationInit+animationDuration)
        {
            // Maps the real time elapsed since animationInit to 0..1 across animationDuration
            // seconds.
            playbackPosition = Mathf.InverseLerp( animationInit, animationInit+animationDuration, Time.realtimeSinceStartup );
            yield return new WaitForEndOfFrame();
        }   
        playbackPosition = 1f;
    }

    IEnumerator delayedCoroutine (IEnumerator coroutine, float delay)
    {
        while(Time.realtimeSinceStartup < animationInit+delay)
        {
            yield return new WaitForEndOfFrame();
        }
        // animationInit is reset after the delay, so UpdatePath measures its duration from the end
        // of the delay.
        animationInit = Time.realtimeSinceStartup;
        StartCoroutine (coroutine);
    }

    public void DrawPath ()
    {
        animationInit = Time.realtimeSinceStartup;
        StartCoroutine (delayedCoroutine (UpdatePath (), 1f));
    }

    public void DrawedPath ()
    {
        playbackPosition = 1f;
    }

    public void Init ()
    {
        Clamp ();
        // Forcing both end keys to height 0 makes the strip start and end on the x axis.
        var startKey = curve.keys.First ();
        startKey.value = 0f;
        curve.MoveKey (0, startKey);
        var endKey = curve.keys.Last ();
        endKey.value = 0f;
        curve.MoveKey (curve.length-1, endKey);

        string path = "TayloredMesh" + maxSegments + "x.asset";
        CurrentMesh = null;
        // Because CurrentMesh is cleared just above, a new mesh is generated on every Init.
        if (CurrentMesh == null) {
            CurrentMesh = new Mesh () { name = path }; // generate new mesh
            List<Vector3> newVertices = new List<Vector3> ();
            List<Vector2> newUV = new List<Vector2> ();
            float oldAngle = 0; // initial angle

            float stepInterval = 1f/maxSegments;
            // c runs 0, 1/maxSegments, … up to 1; the half-step margin lets the last sample land
            // on 1 despite float rounding. Example: maxSegments 4 samples c at 0, 0.25, 0.5, 0.75
            // and 1.
            for(float c = 0f; c < 1 + stepInterval/2; c += stepInterval)
            {
                // calculate current shape height and angle in the curve
                float height = curve.Evaluate (c*1);
                Vector3 pos = new Vector3 (c * length, height);
                float halfInterval = stepInterval*.5f;
                float easedValue = c + halfInterval;
                float angle;
                // The first sample takes the start key's out-tangent and the last one (c plus half
                // a step past 1) the end key's in-tangent; both are always kept. Middle samples
                // take the slope over the next half step.
                if (c*1 < stepInterval) {
                    angle = Mathf.Atan (startKey.outTangent);
                }
                else if (1 < easedValue) {
                    angle = Mathf.Atan (endKey.inTangent);
                }
                else {
                    float height2 = curve.Evaluate (easedValue);
                    var slope = (height2 - height)/halfInterval;
                    angle = Mathf.Atan (slope);
    
                    // skip if there's not enough difference from the last angle calculated
                    if (Mathf.Abs (angle - oldAngle) < minAngle)
                        continue; 
                }
                // oldAngle records only kept samples, so a slowly turning curve still emits a
                // sample once its total turn reaches minAngle.
                oldAngle = angle;

                // calculate the edge points given the heigh, angle, thickness and length of the shape
                Quaternion rot = Quaternion.AngleAxis (angle * Mathf.Rad2Deg, Vector3.forward);
                // Rotating the y axis by the slope angle gives an offset perpendicular to the
                // curve, so the strip is 2*thickness wide.
                Vector3 p3 = rot * new Vector3 (0f, thickness);

                // apply the vertex and uv calculations to respective lists
                newVertices.Add (pos - p3);
                // U follows c scaled by uvLength; V is 1 on the pos - p3 edge and 0 on the pos +
                // p3 edge.
                newUV.Add (new Vector2 (c * uvLength, 1f));
                newVertices.Add (pos + p3);
                newUV.Add (new Vector2 (c * uvLength, 0f));
            }

            // create a list of the indexes
            var indexList = new List<int> ();
            // Vertices come in edge pairs; each vertex from index 2 on forms a triangle with the
            // two before it, with the order reversed on odd indexes so all triangles face the same
            // way. N kept samples give 2N vertices and 2N - 2 triangles.
            for (int i = 2; i < newVertices.Count; i++) {
                if (i % 2 == 0) {
                    indexList.Add (i - 2);
                    indexList.Add (i - 1);
                    indexList.Add (i);
                } else {
                    indexList.Add (i);
                    indexList.Add (i - 1);
                    indexList.Add (i - 2);
                }
            }

            // apply lists to the mesh
            CurrentMesh.vertices = newVertices.ToArray ();
            CurrentMesh.uv = newUV.ToArray ();
            CurrentMesh.triangles = indexList.ToArray ();
            CurrentMesh.RecalculateNormals ();
        }
        CurrentMesh.RecalculateBounds ();

        var meshFilter = GetComponent<MeshFilter> ();
        // Without a MeshFilter, the mesh is built but not shown, and any MeshCollider is filled
        // only when a MeshFilter is present.
        if (meshFilter == null)
            return;

        meshFilter.mesh = CurrentMesh;
        var meshCollider = GetComponent<MeshCollider> ();
        if (meshCollider == null)
            return;
        meshCollider.sharedMesh = CurrentMesh;
    }

}
