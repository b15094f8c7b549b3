/*
 * Holds a GameObject reference; its Start and Update are empty.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
    // Fields
    public GameObject ObjectToRotate;

    // Methods
    private void Start()
    {
    }

    private void Update()
    {
    }
}
