/*
 * On each physics step, deals the player's damage to anything staying in this trigger that is on
 * one of two layers from GameManager.CountLayer.
 */
using UnityEngine;

public class Combustion : MonoBehaviour
{
    private SphereCollider Coll;


    void Start()
    {
        Coll = GetComponent<SphereCollider>();
    }



    private void OnTriggerStay(Collider other)
    {
      if (other.gameObject.layer == GameManager.instance.CountLayer[0] )//Player Shoot Damage
        {
            other.gameObject.GetComponent<EnemyDamage>().TakeDamage(PlayerControls.instance.player.damage, GameManager.instance.VarSaves[7]);
        }
            else if(other.gameObject.layer == GameManager.instance.CountLayer[7])//Enemy Tag
            {
            // BossZombie.TakeDamage adds VarSaves[7] to the damage, and its canDamage window
            // limits how often a stay lands.
            other.gameObject.GetComponent<BossZombie>().TakeDamage(PlayerControls.instance.player.damage, GameManager.instance.VarSaves[7]);
        }
    }
}
