/*
 * Raises or lowers a spike barrier from the static flag PlayerControls.ativar, keeping the
 * animator, the collider and the level spawner in step. Start applies the flag once. When a player
 * leaves the trigger, the flag is set and both this spike and the linked one update.
 */
using UnityEngine;

public class ActiveEspinhos : MonoBehaviour
{
    private Animator _anim;
    private BoxCollider coll;

    [SerializeField]
    private ActiveEspinhos ativarOutroEspinho;

    void Start()
    {
        _anim = GetComponent<Animator>();
        coll = GetComponent<BoxCollider>();

        CustomUpdate();
    }

    private void CustomUpdate()
    {
        if (PlayerControls.ativar)
        {

            _anim.SetBool("Ativar", true);
            _anim.SetBool("Desativar", false);
            // A non-trigger collider blocks the player, so raised spikes are solid.
            coll.isTrigger = false;

            LevelManager.instance.ActiveSpawner();

        }
        else
        {
            _anim.SetBool("Ativar", false);
            _anim.SetBool("Desativar", true);
            coll.isTrigger = true;

            LevelManager.instance.DesactiveSpawner();
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerControls.ativar = true;
            CustomUpdate();
            ativarOutroEspinho.CustomUpdate();

        }
    }
}
