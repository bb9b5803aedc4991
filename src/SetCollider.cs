/*
 * Public methods that switch the Col_Golem box collider on and off, for callers that time the
 * golem's hits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetCollider : MonoBehaviour
{
    [SerializeField]
    public BoxCollider Col_Golem;


    public void CollOn()
    {
        Col_Golem.enabled = true;
    }

    public void CollOff()
    {
        Col_Golem.enabled = false;
    }


}
