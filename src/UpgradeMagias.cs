/*
 * Switches between three skill tabs. Each public method turns every button white and hides every
 * canvas, then colors one button yellow and shows the canvas at the same index: 0 for basic, 1 for
 * defense, 2 for ultimate. Start opens the basic tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMagias : MonoBehaviour
{
    public GameObject[] canvasSkills;
    public Button[] buttonsSkill;

    private void Start()
    {
        BasicOn();
    }

    public void BasicOn()
    {
        for (int i = 0; i < buttonsSkill.Length; i++)
        {
            buttonsSkill[i].GetComponent<Button>().image.color = Color.white;
            // The comparison is by reference, so any repeat of buttonsSkill[0] in the array is
            // highlighted too; the array must not be empty.
            if (buttonsSkill[i] == buttonsSkill[0])
            {
                buttonsSkill[i].GetComponent<Button>().image.color = Color.yellow;
            }
        }
        for (int i = 0; i < canvasSkills.Length; i++)
        {
            canvasSkills[i].SetActive(false);
            // Hiding all canvases first and then re-enabling the chosen one leaves a single tab
            // visible when every entry is distinct.
            if (canvasSkills[i] == canvasSkills[0])
            {
                canvasSkills[i].SetActive(true);
            }
        }
    }
    public void DefenseOn()
    {
        for (int i = 0; i < buttonsSkill.Length; i++)
        {
            buttonsSkill[i].GetComponent<Button>().image.color = Color.white;
            if (buttonsSkill[i] == buttonsSkill[1])
            {
                buttonsSkill[i].GetComponent<Button>().image.color = Color.yellow;
            }
        }
        for (int i = 0; i < canvasSkills.Length; i++)
        {
            canvasSkills[i].SetActive(false);
            if (canvasSkills[i] == canvasSkills[1])
            {
                canvasSkills[i].SetActive(true);
            }
        }
    }
    public void UltimateOn()
    {
        for (int i = 0; i < buttonsSkill.Length; i++)
        {
            buttonsSkill[i].GetComponent<Button>().image.color = Color.white;
            // Indexing [2] here and in the canvas loop needs at least three entries in each array.
            if (buttonsSkill[i] == buttonsSkill[2])
            {
                buttonsSkill[i].GetComponent<Button>().image.color = Color.yellow;
            }
        }
        for (int i = 0; i < canvasSkills.Length; i++)
        {
            canvasSkills[i].SetActive(false);
            if (canvasSkills[i] == canvasSkills[2])
            {
                canvasSkills[i].SetActive(true);
            }
        }
    }
}
