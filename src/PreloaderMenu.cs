/*
 * Start runs as a coroutine: logs one message, then waits zero seconds.
 */
using System.Collections;
using UnityEngine;

public class PreloaderMenu : MonoBehaviour
{
    // Methods
    private IEnumerator Start()
    {
        Debug.Log("nothing");
        yield return new WaitForSeconds(0);
    }
}
