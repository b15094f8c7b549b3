/*
 * Each frame moves a trail renderer to follow the pointer and, while the left mouse button is
 * held, tints it with a random color.
 */
using System;
using UnityEngine;

public class TrailManager : MonoBehaviour
{
    // Fields
    public TrailRenderer trail;

    // Methods
    private void Start()
    {
    }

    private void LateUpdate()
    {
        if (Input.GetMouseButton(0)) {
            trail.renderer.material.SetColor("_TintColor", GetRandomColor());
        }
		
        Vector3 mousePosition = Input.mousePosition;
        Ray r = Camera.main.ScreenPointToRay(mousePosition);
        // The trail sits 2 units along the normalized camera ray through the pointer, a fixed
        // distance in front of the camera.
        trail.transform.position = r.origin + (r.direction * 2);
    }
    public Color GetRandomColor(){
        // The index is 0..7, each as likely; a Random.value of exactly 1 wraps round to 0.
        float rand = UnityEngine.Random.value * 8;
        Color[] colorChoice = { Color.white, Color.red, Color.blue, Color.magenta, Color.gray, Color.green, Color.cyan, Color.yellow };
        return colorChoice[(int)rand % 8];
    }
}
