/*
 * Drop table for a pickup at a given position. One roll from 0 to 9 chooses orb 0, orb 1, orb 2 or
 * nothing.
 */
using UnityEngine;

public class SpawnPowers : MonoBehaviour
{
    [SerializeField]
    GameObject[] _powerOrbs;

    int raffleOrb;

    public void SpawnPickup(Vector3 pos)
    {
        raffleOrb = Random.Range(0, 10);

        // Rolls 4, 6 and 8 give orb 0 (30%). A roll of 3 gives orb 1 and 5 gives orb 2 (10% each).
        // The other five rolls drop nothing.
        if (raffleOrb == 8 || raffleOrb == 4 || raffleOrb == 6 || raffleOrb == 8)
        {
            Instantiate(_powerOrbs[0], pos,
                            Quaternion.identity);

        }else if(raffleOrb == 3)
        {
            Instantiate(_powerOrbs[1], pos,
                            Quaternion.identity);

        }else if(raffleOrb == 5)
        {
            Instantiate(_powerOrbs[2], pos,
                            Quaternion.identity);
        }
        
    }
}
