/*
 * Stands in for the engine's renderer: prints what each active object of the scene shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Screen
{
    /// <summary>
    /// Prints the scene name, then one line per active object in creation order, its parts joined
    /// by commas.
    /// </summary>
    public static void Print()
    {
        Console.WriteLine("-- " + SceneManager.GetActiveScene().name);
        // Inactive objects such as the lightning or the hidden foe are skipped, and prefab parts
        // never appear, because registering removed them from the list.
        foreach (GameObject gameObject in Engine.SceneObjects.Where(o => o.activeInHierarchy))
        {
            List<string> parts = new List<string> { Path(gameObject.transform) + " " + Position(gameObject.transform.position) };
            SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
            if (renderer != null)
                parts.Add("sprite " + Name(renderer.sprite) + (renderer.flipX ? " flipped" : "") + " alpha " + Number(renderer.color.a));
            Text text = gameObject.GetComponent<Text>();
            if (text != null)
                parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\" " + text.fontStyle + " colour " + Colour(text.color));
            Image image = gameObject.GetComponent<Image>();
            if (image != null)
                parts.Add("image " + Name(image.sprite));
            RawImage rawImage = gameObject.GetComponent<RawImage>();
            if (rawImage != null)
                parts.Add("colour " + Colour(rawImage.color));
            Slider slider = gameObject.GetComponent<Slider>();
            if (slider != null)
                parts.Add("slider " + Number(slider.value));
            Animator animator = gameObject.GetComponent<Animator>();
            // An animator is printed only while at least one of its parameters is true.
            if (animator != null && animator.TrueParameters.Any())
                parts.Add("animator " + string.Join(" ", animator.TrueParameters));
            Camera camera = gameObject.GetComponent<Camera>();
            if (camera != null)
                parts.Add("camera size " + Number(camera.orthographicSize));
            Console.WriteLine(string.Join(", ", parts));
        }
    }

    private static string Path(Transform transform)
    {
        // Walks up to the root, giving paths such as Player/GroundCheck.
        return transform.parent == null ? transform.gameObject.name : Path(transform.parent) + "/" + transform.gameObject.name;
    }

    private static string Name(Sprite sprite)
    {
        // A missing sprite prints as none.
        return sprite ? sprite.name : "none";
    }

    private static string Position(Vector3 v)
    {
        return "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")";
    }

    private static string Colour(Color c)
    {
        return Number(c.r) + " " + Number(c.g) + " " + Number(c.b) + " alpha " + Number(c.a);
    }

    private static string Number(float f)
    {
        // The float is widened to double and rounded to two places, so 1.2f gives 1.2 rather than
        // 1.2000000476837158; adding 0.0 turns a negative zero into 0, so it never prints as -0.
        return (Math.Round(f, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
    }
}
