using UnityEngine;

public class ForegroundManager : MonoBehaviour
{
    public float yForeGroundLowerBound;
    public Transform playerTransform;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (playerTransform.position.y < yForeGroundLowerBound) {
            transform.position = new Vector3(transform.position.x, transform.position.y, 1);
        } else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -1);
        }
    }
}
