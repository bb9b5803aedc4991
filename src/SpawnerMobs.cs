/*
 * Spawns enemies on a timed cycle whose mix and cap grow with GameManager's score. Each
 * FixedUpdate ticks tmrSpawner down and runs SpawnController. In AguardandoComando it starts the
 * timer with 2, or moves to Maximo when the live EnemyDamage count reaches the cap. In Spawnando
 * it spawns once the timer stops and returns to waiting, and in Maximo it waits for the count to
 * drop below the cap. SpawnZombie, SpawnCabecaDeFogo and SpawnElite draw from waves[0], waves[1]
 * and waves[2].
 */
using static Funcoes;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpawnerMobs : MonoBehaviour
{
    public StateSpawn state;
    private CustomTimer tmrSpawner = new CustomTimer();
    public Wave[] waves;
    public GameObject[] particleSpawners;
    [SerializeField]
    private int maxSpawnCount = 15;
    [Space]
    private PlayerControls _playerController;
    public int enemysCount;
    public int pointCount;
    public enum StateSpawn
    {
        AguardandoComando,
        SpawnandoParticleFX,
        Spawnando,
        Maximo,
        Boss
    }

    private void SpawnZombie(int enemyMin, int enemyMax, int pointMin, int pointMax)
    {
        // Integer Random.Range excludes the max, so pointMax 2 picks spawn point 0 or 1; the enemy
        // index works the same way.
        int rndPoint = Random.Range(pointMin, pointMax);
        pointCount = rndPoint;
        Instantiate(particleSpawners[1], waves[0].spawnPoints[rndPoint].transform.position, Quaternion.identity);
        Instantiate(waves[0].enemy[Random.Range(enemyMin, enemyMax)], waves[0].spawnPoints[rndPoint].position, Quaternion.identity);
        // Only when pointMax is 3 or more, which happens from score 700, a roll of 0 to 9 adds
        // enemy[2] on a 2 or enemy[3] on a 6, one chance in ten each.
        if(pointMax >= 3)
        {
            switch(Random.Range(0, 10))
            {
                case 2:
                    Instantiate(waves[0].enemy[2], waves[0].spawnPoints[rndPoint].position, Quaternion.identity);
                    break;
                case 6:
                    Instantiate(waves[0].enemy[3], waves[0].spawnPoints[rndPoint].position, Quaternion.identity);
                    break;
            }
        }
    }
    private void SpawnCabecaDeFogo(int enemyMin, int enemyMax, int pointMin, int pointMax, int chance)
    {
        int rndGate = Random.Range(0, chance);
        int rndPoint = Random.Range(pointMin, pointMax);
        // The point is drawn even when the gate fails. Only a roll of 2 spawns, so chance 6 gives
        // one in six and chance 5 one in five.
        if (rndGate != 2) return;
        Instantiate(waves[1].enemy[0], waves[1].spawnPoints[rndPoint].position, Quaternion.identity);
    }

    private void SpawnElite(int enemyMin, int enemyMax, int pointMin, int pointMax, int chance)
    {
        int rndGate = Random.Range(0, chance);
        int rndPoint = Random.Range(pointMin, pointMax);
        if (rndGate != 2) return;
        Instantiate(waves[2].enemy[Random.Range(enemyMin, enemyMax)], waves[2].spawnPoints[rndPoint].position, Quaternion.identity);
    }

    public void SpawnController()
    {
        // Counts live enemies by their EnemyDamage component on every call, before the state is
        // checked.
        enemysCount = FindObjectsOfType<EnemyDamage>().Length;
        if (state == StateSpawn.AguardandoComando)
        {
            if (enemysCount >= maxSpawnCount)
            {
                state = StateSpawn.Maximo;
                return;
            }
            state = StateSpawn.Spawnando;
            tmrSpawner.AtivaTimer(2);
            return;
        }
        if (state == StateSpawn.Spawnando)
        {
            if (!tmrSpawner.Ativo)
            {
                // Example: score 1500 falls in the 1300 to 1749 band, so the cap becomes 12, a
                // zombie from enemy 0 to 3 spawns at one of ten points, and SpawnCabecaDeFogo may
                // add one more.
                if(GameManager.instance.score < 250)
                {
                    maxSpawnCount = 5;
                    SpawnZombie(0, 2, 0, 2);
                }

                else if(GameManager.instance.score >= 250 && GameManager.instance.score < 700)
                {
                    maxSpawnCount = 7;
                    SpawnZombie(0, 2, 0, 2);
                }

                else if(GameManager.instance.score >= 700 && GameManager.instance.score < 1300)
                {
                    maxSpawnCount = 9;
                    SpawnZombie(0, 3, 0, 5);
                }

                else if(GameManager.instance.score >= 1300 && GameManager.instance.score < 1750)
                {
                    maxSpawnCount = 12;
                    SpawnZombie(0, 4, 0, 10);
                    SpawnCabecaDeFogo(0, 1, 0, 10, 6);
                }

                else if(GameManager.instance.score >= 1750 && GameManager.instance.score < 2350)
                {
                    maxSpawnCount = 15;
                    SpawnZombie(0, 4, 0, 10);
                    SpawnElite(0, 2, 0, 10, 6);
                    SpawnCabecaDeFogo(0, 1, 0, 10, 6);
                }

                else if(GameManager.instance.score >= 2350)
                {
                    maxSpawnCount = 17;
                    SpawnZombie(0, 4, 0, 10);
                    SpawnCabecaDeFogo(0, 2, 0, 10, 5);
                    SpawnElite(0, 2, 0, 10, 6);
                }
                // The cap set above takes effect on the next call, when AguardandoComando compares
                // it with the new count.
                state = StateSpawn.AguardandoComando;
            }
            return;
        }
        if (state != StateSpawn.Maximo) return;
        if (enemysCount >= maxSpawnCount) return;
        state = StateSpawn.AguardandoComando;
    }

    private void BaixaTempo()
    {
        tmrSpawner.BaixaTempoTimer();
    }
    void FixedUpdate()
    {
        BaixaTempo();
        SpawnController();
    }
}
