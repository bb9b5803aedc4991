/*
 * Removes the object it sits on: four seconds after Start it fires the Die trigger, then destroys
 * the object two seconds later, six seconds in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lapideOFF : MonoBehaviour
{
    private Animator _anim;

    private void Start()
    {
        _anim = GetComponent<Animator>();
        StartCoroutine(Delay(4f));
    }

    IEnumerator Delay(float time)
    {
        yield return new WaitForSeconds(time);
        _anim.SetTrigger("Die");
        yield return new WaitForSeconds(2.0f);
        Destroy(this.gameObject);
    }
}
