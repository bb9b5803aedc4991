/*
 * Shows at most one of two weapon objects at start, chosen by the saved Weapons value.
 */
using UnityEngine;

public class SetupWeapons : MonoBehaviour
{
    public GameObject[] weapons;

    void Start()
    {
        SetWeapons();
    }

    void SetWeapons()
    { 
        // 0 hides both, 1 shows the first and 2 the second; any other value leaves both as set in
        // the scene.
        switch (ZPlayerPrefs.GetInt("Weapons"))
        {
            case 0:
                weapons[0].SetActive(false);
                weapons[1].SetActive(false);
                break;
            case 1:
                weapons[0].SetActive(true);
                weapons[1].SetActive(false);
                break;
            case 2:
                weapons[0].SetActive(false);
                weapons[1].SetActive(true);
                break;
        }
    }

}
