using UnityEngine;

/// <summary>
/// Plays the named sound on Start and again whenever StarSFX is called.
/// </summary>
public class SFXStart : MonoBehaviour
{
    [SerializeField]
    string sfxName;

    void Start()
    {
        AudioManager.instance.PlaySFX(sfxName);
    }

    public void StarSFX() //quando for chamar no inspetor do Event automatico, é necessario retirar o [SerializeField]
    {
        AudioManager.instance.PlaySFX(sfxName);
    }
}
