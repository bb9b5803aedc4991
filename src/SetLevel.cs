/*
 * Levels the player up when stored experience reaches its threshold. It updates the shared save
 * values in GameManager, refreshes the experience bar and level text, and, when online, sends
 * level, threshold and skill points through PlayDataSave.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLevel : MonoBehaviour
{
    public static SetLevel instance;
    public Text level_txt;

  

    private PlayDataSave saveData;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
          

        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }
    void Start()
    {
        saveData = GameObject.FindWithTag("LoginPlayFab").GetComponent<PlayDataSave>();
        SetupLevel();

    }
    public void SetupLevel()
    {

        // Handles at most one level per call. With 120 of 100 experience, experience becomes 0,
        // indexes 5 and 3 each rise by one and the threshold doubles to 200, so the extra 20 is
        // dropped.
        if (GameManager.instance.VarSaves[9] >=  GameManager.instance.VarSaves[10] )
        {
            GameManager.instance.VarSaves[9] = 0;
            // Runs after experience is reset and before the threshold doubles, so the bar is
            // redrawn empty (0 of 100).
            Setexp.instance.SetupEXP();
            GameManager.instance.VarSaves[5] = GameManager.instance.VarSaves[5] + 1;
            GameManager.instance.VarSaves[3] = GameManager.instance.VarSaves[3] + 1;
            GameManager.instance.VarSaves[10] = GameManager.instance.VarSaves[10] * 2;
            GameManager.instance.SetarVariavel();

            if (GameManager.instance.isOnline)
            {
                saveData.SetUserData("Levels", GameManager.instance.VarSaves[5].ToString());
                saveData.SetUserData("Max_Exp", GameManager.instance.VarSaves[10].ToString());
                saveData.SetUserData("SkillPoint", GameManager.instance.VarSaves[3].ToString());
            }
        }
        level_txt.text =  GameManager.instance.VarSaves[5].ToString();
    }
}
