/*
 * Mirrors the public Active flag on every physics step: when it is set the wall plays its raise
 * animation and its collider is on, and when it is cleared the wall lowers and the collider is
 * off.
 */
using UnityEngine;

public class ActiveWallBoss : MonoBehaviour
{

    private Animator _anim;

    public BoxCollider _coll;

    public bool Active;

    // Start is called before the first frame update
    void Start()
    {
        _anim = GetComponent<Animator>();
        
    }

    void FixedUpdate()
    {
        if (Active)
        {
            _anim.SetBool("Ativar", true);
            _anim.SetBool("Desativar", false);
            _coll.enabled = true;
        }
        else
        {
            _anim.SetBool("Ativar", false);
            _anim.SetBool("Desativar", true);
            _coll.enabled = false;
        }
        
    }
}
