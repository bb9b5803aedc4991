/*
 * Spawn and SpawnOFF show and hide the Projetil object.
 */
using UnityEngine;

public class SpawnProjectiles : MonoBehaviour
{
    public GameObject Projetil;
    public GameObject LocalSpawn;

    

    void Spawn()
    {
        Projetil.SetActive(true);
    }

    void SpawnOFF()
    {
        Projetil.SetActive(false);
    }


}
