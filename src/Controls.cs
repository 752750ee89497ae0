/*
 * Holds the game's key bindings in static fields that other scripts read directly. Each physics
 * step, it recomputes isValidating from the validate key.
 */
using UnityEngine;

public class Controls : MonoBehaviour
{
    /// <summary>
    /// Static, so any script can test input without a reference, as in
    /// Input.GetKeyDown(Controls.validate).
    /// </summary>
    public static KeyCode right = KeyCode.RightArrow;
    public static KeyCode left = KeyCode.LeftArrow;
    public static KeyCode up = KeyCode.UpArrow;
    public static KeyCode down = KeyCode.DownArrow;
    public static KeyCode jump = KeyCode.Space;
    public static KeyCode validate = KeyCode.Return;
    public static KeyCode cancel = KeyCode.Backspace;

    public static bool isValidating;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (Input.GetKeyDown(validate))
        {
            isValidating = true;
        }
        else
        {
            isValidating = false;   
        }
    }
}
