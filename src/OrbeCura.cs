/*
 * Healing pickup. Touching it while below max health adds 20 health and removes it with a particle
 * effect. If nobody takes it, it vanishes the same way after 15 seconds.
 */
using UnityEngine;

public class OrbeCura : MonoBehaviour
{
    public GameObject particleSumir;
    [SerializeField]
    bool noVisible;

    void Start()
    {
        // Invoke keeps running after the object is deactivated, so the timer still fires after a
        // pickup.
        Invoke("DisableItemOn", 15f);
    }

    void DisableItemOn()
    {
        // noVisible, set on pickup, keeps the 15-second timer from spawning a second particle
        // effect.
        if(noVisible != true)
        {
            Instantiate(particleSumir, transform.position, particleSumir.transform.rotation);
            
            gameObject.SetActive(false);
        }
        
    }

    void DisableItemOnColl()
    {
        Instantiate(particleSumir, transform.position, particleSumir.transform.rotation);
        
        gameObject.SetActive(false);
    }


    private void OnTriggerEnter(Collider other) {
        // Players already at full health pass through without using the orb.
        if(other.gameObject.CompareTag("Player") && PlayerControls.instance.player.health < PlayerControls.instance.player.maxHealth)
        {
            noVisible = true;
            DisableItemOnColl();
            
            PlayerControls.instance.player.health += 20;
        }
    }
}
