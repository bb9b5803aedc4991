/*
 * A diamond pickup that disappears with a particle effect, either when the player touches it or
 * after 15 seconds. On touch it raises VarSaves[4], sends that count as "Diamond" user data
 * through PlayDataSave when online, and updates the diamond UI.
 */
using UnityEngine;

public class OrbeDiamond : MonoBehaviour
{
    public GameObject particleSumir;
    [SerializeField] private bool noVisible;
    public PlayDataSave saveData;


    private void Start()
    {
        // An object tagged LoginPlayFab with a PlayDataSave component must exist when this starts.
        saveData = GameObject.FindWithTag("LoginPlayFab").GetComponent<PlayDataSave>();
        Invoke("DisableItemOn", 15);

    }

    private void DisableItemOn()
    {
        if (noVisible == false)
        {
            Instantiate(particleSumir, transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }

    private void DisableItemOnColl()
    {
        Instantiate(particleSumir, transform.position, Quaternion.identity);
        SetDiamondUI.instance.CustomUpdate();
        gameObject.SetActive(false);
    }



    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            // Setting noVisible makes any later DisableItemOn call do nothing, so the timed path
            // spawns no second effect.
            noVisible = true;
            GameManager.instance.VarSaves[4]++;
            if (GameManager.instance.isOnline == true)
            {
                saveData.SetUserData("Diamond", GameManager.instance.VarSaves[4].ToString());

            }
            DisableItemOnColl();
        }
    }
}
