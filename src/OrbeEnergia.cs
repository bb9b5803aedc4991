/*
 * An energy pickup that disappears with a particle effect, destroyed after 2 seconds, when the
 * player takes it or after 15 seconds. It is taken only while
 * PlayerControls.instance.player.energia is below maxEnergia, and then adds 20;
 * PlayerControls.CheckLifeBar later clamps the total to the maximum.
 */
using UnityEngine;

public class OrbeEnergia : MonoBehaviour
{
    public GameObject particleSumir;
    [SerializeField] private bool noVisible;





    private void Start()
    {

        Invoke("DisableItemOn", 15);

    }

    private void DisableItemOn()
    {
        if (noVisible == false)
        {
            GameObject particle = Instantiate(particleSumir, transform.position, particleSumir.transform.rotation);
            gameObject.SetActive(false);
            Destroy(particle, 2);
        }
    }

    private void DisableItemOnColl()
    {
        GameObject particle = Instantiate(particleSumir, transform.position, particleSumir.transform.rotation);
        gameObject.SetActive(false);
        Destroy(particle, 2);
    }



    private void OnTriggerEnter(Collider other)
    {

        // With full energy the orb stays and can still expire on its timer.
        if (other.gameObject.CompareTag("Player") && PlayerControls.instance.player.energia < PlayerControls.instance.player.maxEnergia)
        {
            noVisible = true;
            DisableItemOnColl();

            PlayerControls.instance.player.energia += 20f;
        }
    }

}
