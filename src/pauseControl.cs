using UnityEngine;

public class pauseControl : MonoBehaviour
{
    //Components
    public GameObject loginGO;
    // Start is called before the first frame update
    void Start()
    {
        // The login control is shown only when the player is not signed in online.
        if (GameManager.instance.isOnline)
        {
            loginGO.SetActive(false);
        }
        else
        {
            loginGO.SetActive(true);
        }
    }
}
