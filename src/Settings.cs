using UnityEngine;

public class Settings : MonoBehaviour
{
    public static string language = "French";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
