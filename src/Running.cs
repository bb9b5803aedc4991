/*
 * Animator state behaviour that, each frame, finds the object named "Player" and sends the NavMesh
 * agent to its position at the Enemy speed.
 */
using UnityEngine;

public class Running : NPCBaseFSM
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerControls player = GameObject.Find("Player").GetComponent<PlayerControls>();

        // Angular speed is not set here, so it keeps the value from the base OnStateEnter.
        _navMesh.speed = enemy.speed;
        _navMesh.SetDestination(player.transform.position);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
    }
}
