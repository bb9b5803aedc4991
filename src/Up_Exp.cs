/*
 * Adds stored experience when the player enters this trigger, and looks up the EXP bar and level
 * counter by object name at start.
 */
using UnityEngine;

public class Up_Exp : MonoBehaviour
{

    [SerializeField] private Setexp ExpSetup = default;
    [SerializeField] private SetLevel LevelSetup = default;
  
    // Start is called before the first frame update
    void Start()
    {
        ExpSetup = GameObject.Find("EXP").GetComponent<Setexp>();
        LevelSetup = GameObject.Find("LevelCount").GetComponent<SetLevel>();
       
    }

    
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The check runs before adding, so a total just under Max_Exp still passes: 90 of 100
            // becomes 141.
            if (ZPlayerPrefs.GetInt("Current_Exp") < ZPlayerPrefs.GetInt("Max_Exp"))
                ZPlayerPrefs.SetInt("Current_Exp", ZPlayerPrefs.GetInt("Current_Exp") + 51);
        }
    }
}
