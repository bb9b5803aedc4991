/*
 * Enables the box collider only while the boss's enemy cannot deal damage, rechecked every physics
 * step.
 */
using UnityEngine;

public class TransforPos : MonoBehaviour
{
    public BoxCollider _coll;
    public BossZombie _totem;
    private void FixedUpdate()
    {
        if (!_totem.enemy.canDamage)
        {
            _coll.enabled = true;
        }
        else
            _coll.enabled = false;
    }
}
