using UnityEngine;
using System.Collections.Generic;

public class CloudController : MonoBehaviour 
{
    [SerializeField] private GameObject cloudPrefab;
    [HideInInspector]
    private List<GameObject> cloudList;
    [SerializeField]
    private int cloudNumber = 5;

    // Use this for initialization
    void Start () {
        cloudList = new List<GameObject>();
    }

    // Update is called once per frame
    void Update () {
	    for (int i = 0; i < cloudList.Count; i++)
        {
            // Clouds outside x -5..5 are destroyed and dropped from the list; RemoveAt without
            // stepping back skips the next element this frame.
            if (cloudList[i].transform.position.x > 5.0f || cloudList[i].transform.position.x < -5.0f)
            {
                Destroy(cloudList[i]);
                cloudList.RemoveAt(i);
            }
        }

        // Adds at most one cloud per frame until cloudNumber is reached.
        if (cloudList.Count < cloudNumber)
        {
            cloudList.Add(GameObject.Instantiate(cloudPrefab));
            Cloud cloudScript = cloudList[cloudList.Count - 1].GetComponent<Cloud>();
            cloudScript.transform.parent = transform;
            cloudScript.Randomize();
        }
	}
}
