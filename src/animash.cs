/*
 * Holds one method, asdf, which only writes ASDF to the console.
 */
using UnityEngine;

public class animash : MonoBehaviour
{
    public void asdf()
    {
        Debug.Log("ASDF");
    }
}
