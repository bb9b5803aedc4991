using UnityEngine;

/// <summary>
/// Wander state choosing random points within 10 units on x and z.
/// </summary>
public class Patrol : NPCBaseFSM
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _navMesh.speed = enemy.speed;

        //gerar pontos em x z aleatorios eu saber para aonde o NPC pode ir tavao 10 de distancia d
        float rand_x = Random.Range(-10f, 10f);
        float rand_z = Random.Range(-10f, 10f);


        // The point keeps the NPC's height; SetDestination fits it to the nav mesh.
        Vector3 point = NPC.transform.position + new Vector3(rand_x, 0, rand_z);

        //set as true
        bool walk = true;

        //cheeck destination
        if (_navMesh.remainingDistance < 2f)
        {
            // walk was just set true, so the else branch never runs.
            if (walk == true)
            {
                _navMesh.SetDestination(point);
            }
            else
            {
                _navMesh.SetDestination(NPC.transform.position);
            }
        }
        else
        {
            walk = false;
        }


    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      
    }
}
