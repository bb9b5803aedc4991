/*
 * Drives the boss health bar from the static Hp, which BossZombie lowers on each hit. Start sums
 * the health of every BossTotem-tagged object as the full value. A coroutine then counts Hp up
 * from zero and re-enables the player; Update sets the fill to Hp over that total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HpBoss : MonoBehaviour
{
    private Image _hpBoss;
    public static float Hp;
    private float _hpTotal;

    GameObject[] _bossTotem;

    // Start is called before the first frame update
    void Start()
    {
        _hpBoss = GetComponent<Image>();

        _bossTotem = GameObject.FindGameObjectsWithTag("BossTotem");//nome da tag 

        for (int i = 0; i < _bossTotem.Length; i++)
        {
            _hpTotal += _bossTotem[i].GetComponent<BossZombie>().enemy.health;
        }

        StartCoroutine(FillTheBar(0f));
    }

    // Update is called once per frame
    void Update()
    {
        _hpBoss.fillAmount = Hp / _hpTotal;
    }

    IEnumerator FillTheBar(float delay)
    {
        // i advances by three per step, so Hp reads 0, 3, 6 and so on while the bar fills.
        for (float i = 0f; i < _hpTotal+1f; i++)
        {
            Debug.Log($"Bar Life Boss: {i}");
            Hp = i;
            i++;
            yield return new WaitForSeconds(delay);
            i++;
        }

        FindObjectOfType<PlayerControls>().EnabledPlayer(true);

        Debug.Log("Bar Full");
        
    }
}
