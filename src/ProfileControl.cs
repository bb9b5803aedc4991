/*
 * Each time this object is enabled, it shows profileInfo when GameManager reports online play and
 * messageInfo otherwise, never both.
 */
using UnityEngine;

public class ProfileControl : MonoBehaviour
{

    public GameObject profileInfo;
    public GameObject messageInfo;

    private void OnEnable()
    {
        if (GameManager.instance.isOnline == true)
        {
            profileInfo.SetActive(true);
            messageInfo.SetActive(false);
        }
        else
        {
            profileInfo.SetActive(false);
            messageInfo.SetActive(true);
        }
    }
}
