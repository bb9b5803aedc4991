/*
 * Drives a short explosion. SpawnExplosion creates the effect and enables the damage sphere, and
 * 0.2 seconds later ActiveFalse turns the sphere off and hides the object.
 */
using UnityEngine;

public class CabecaDeFogoExplosion : MonoBehaviour
{
    public GameObject Explosion;
    public GameObject AreaDeExplosao;
    public SphereCollider collExplosion;

    public void ActiveFalse()
    {
        collExplosion.enabled = false;
        gameObject.SetActive(false);
    }

    public void AtivarArea()
    {
        AreaDeExplosao.SetActive(true);
    }

    public void SpawnExplosion()
    {
        Instantiate(Explosion, transform.position, Quaternion.identity);
        collExplosion.enabled = true;
        // Invoke finds the method by its name string, so renaming ActiveFalse would silently break
        // this call.
        Invoke("ActiveFalse", 0.2f);
        
    }




}
