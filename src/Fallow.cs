/*
 * Animator state behaviour that chases the player. Each frame it looks up the object named
 * "Player" and points the NavMesh agent at it, using the speed and turn rate from the Enemy stats.
 */
using UnityEngine;

public class Fallow : NPCBaseFSM
{
    bool _turning;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The player is searched by name on every update instead of using the opponent cached by
        // the base class.
        PlayerControls player = GameObject.Find("Player").GetComponent<PlayerControls>();

        _navMesh.speed = enemy.speed;
        _navMesh.angularSpeed = enemy.rotSpeed;
        _navMesh.SetDestination(player.transform.position);


    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
