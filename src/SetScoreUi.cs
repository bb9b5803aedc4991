/*
 * Shows GameManager's score in this object's Text and in the game-over label. Only the first
 * instance is kept, and CustomUpdate needs Start to have set txtValue first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetScoreUi : MonoBehaviour
{
    Text txtValue;
    public Text txtScoreGameOver;
    public static SetScoreUi instance;
    void Awake()
    {
       

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }


    }
    void Start()
    {
        txtValue = GetComponent<Text>();
        CustomUpdate();
    }

    public void CustomUpdate()
    {

        txtValue.text = GameManager.instance.score.ToString();
        txtScoreGameOver.text = GameManager.instance.score.ToString();
        
    }


}
