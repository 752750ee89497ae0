using UnityEngine;

public class Utils : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static bool IsPlayer(Collider2D collision)
    {
        return collision.gameObject.layer == 6;
    }


    public static bool IsPlayer(Collision2D collision)
    {
        if (collision.gameObject.layer == 6)
        {
            return true;
        }

        return false;
    }
}
