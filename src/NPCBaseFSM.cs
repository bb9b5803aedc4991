/*
 * Base for the enemy Animator state behaviours. On entering a state it caches the animated object,
 * its EnemyAI's player and its NavMeshAgent, and applies the Enemy speed and turn rate. Subclasses
 * then use these fields every frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCBaseFSM : StateMachineBehaviour
{
    public GameObject NPC, opponent;
    public NavMeshAgent _navMesh;

    //inimigo
    public Enemy enemy = new Enemy(0.5f, 1f, 0.5f, 100f, 100f, 50, 20, true, false);

   

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        NPC = animator.gameObject;
        // Requires an EnemyAI on the same object as the Animator.
        opponent = NPC.GetComponent<EnemyAI>().GetPlayer();
        _navMesh = NPC.GetComponent<NavMeshAgent>();

        //set nav speed
        _navMesh.speed = enemy.speed;
        _navMesh.angularSpeed = enemy.rotSpeed;
    }
}
