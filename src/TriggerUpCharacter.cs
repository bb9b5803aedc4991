/*
 * Shows the upgrade button while an object tagged Player stays in this trigger and hides it when
 * that object leaves.
 */
using UnityEngine;

public class TriggerUpCharacter : MonoBehaviour
{
    [SerializeField] GameObject buttonUp;
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            buttonUp.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            buttonUp.SetActive(false);
        }
    }

}
