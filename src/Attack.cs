/*
 * Animator state behaviour for the attack state. On every frame of that state it sets the enemy's
 * NavMesh agent speed and sends the agent toward the player's current position.
 */
using UnityEngine;

public class Attack : NPCBaseFSM
{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // _navMesh and enemy come from the base OnStateEnter, so that call must run before any
        // update.
        _navMesh.speed = enemy.speed;
        _navMesh.SetDestination(PlayerControls.instance.transform.position);


        


    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    
}
