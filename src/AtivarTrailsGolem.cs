/*
 * Switches two optional trail objects on and off and plays golem attack sounds; the second attack
 * sound schedules the crystal sound and the trail shutdown through timed Invoke calls back into
 * this component.
 */
using UnityEngine;

public class AtivarTrailsGolem : MonoBehaviour
{
    public GameObject trail1;
    public GameObject trail2;
    public bool isActive;

    public void Ativar()
    {
        if (!isActive)
        {
            if (trail1 != null)
            {
                trail1.SetActive(true);
            }
            if (trail2 != null)
            {
                trail2.SetActive(true);
            }
            isActive = true;
        }
    }

    public void Desativar()
    {
        if (trail1 != null)
        {
            trail1.SetActive(false);
        }
        if (trail2 != null)
        {
            trail2.SetActive(false);
        }
        isActive = false;
    }

    public void SoundFXAttack()
    {
        // Random.Range with ints excludes the upper bound, so 0, 1 or 2 comes back; 0 matches no
        // case and plays nothing.
        switch (Random.Range(0, 3))
        {
            case 1:
                AudioManager.instance.PlaySFX("GolemAtk");
                break;
            case 2:
                AudioManager.instance.PlaySFX("GolemAtk2");
                break;
        }
    }

    public void SoundFXAttack2()
    {
        AudioManager.instance.PlaySFX("GolemSoco");
        // Invoke finds methods by name, so renaming Desativar or SoundCristal silently stops these
        // calls; the crystal sound fires at 1.3 s, before the trails go off at 1.8 s.
        Invoke("Desativar", 1.8f);

        Invoke("SoundCristal", 1.3f);
    }

    public void SoundCristal()
    {
        AudioManager.instance.PlaySFX("QuebraCristal");

    }
}
