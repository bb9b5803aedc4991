/*
 * Persistent singleton that carries session and save data between scenes. Awake keeps the first
 * instance alive across scene loads and destroys later copies. Start begins a one-second clock,
 * plays the start music, loads saved values from ZPlayerPrefs into VarSaves when offline, and
 * caches enemy-related layer numbers in CountLayer. SetarZPlayerPrefs and SetarVariavel mirror
 * each other: each VarSaves index maps to one stored key. The two methods must keep the same
 * index-to-key pairing, and the array must keep its 26 slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Counts the seconds ticked by the ClockTime chain since SetClock.
    /// </summary>
    public int CountClock = 0;
    public int FirstAD = 0;


    public static GameManager instance;

    #region VARIAVEISLOGIN
    public bool isOnline = false;
    public bool bAtivo = false;

    public int score = 0;

    public string login;
    public string senha;

    public string Nickname, ID;

    /// <summary>
    /// Index-to-key save map. For example, slot 9 is "Current_Exp", which EnemyDamage adds
    /// experience to.
    /// </summary>
    public int[] VarSaves = new int[26];
    #endregion
    /// <summary>
    /// Holds layer numbers. NameToLayer returns -1 for a layer name that is not defined.
    /// </summary>
    public int[] CountLayer = new int[8];
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // The return keeps a duplicate from resetting the surviving instance's score.
            return;
        }

        score = 0;
    }
    void Start()
    {
        SetClock();

        AudioManager.instance.PlayMusic("StartMusic");
        if (isOnline == false)
        {
            // Online sessions skip the local load, so VarSaves keeps whatever values it already
            // holds.
            SetarZPlayerPrefs();
        }


    
    CountLayer[0] = LayerMask.NameToLayer("Inimigos");
    CountLayer[1] = LayerMask.NameToLayer("WeaponZombie");
    CountLayer[2] = LayerMask.NameToLayer("ExplosionEnemy");
    CountLayer[3] = LayerMask.NameToLayer("WeaponGolem");
    CountLayer[4] = LayerMask.NameToLayer("FireballEnemy");
    CountLayer[5] = LayerMask.NameToLayer("FireballEnemyVerde");
    CountLayer[6] = LayerMask.NameToLayer("FogoZombie");
    CountLayer[7] = LayerMask.NameToLayer("BossZombie");

      


    }

    /// <summary>
    /// Each run waits, adds one, then starts a fresh copy, so CountClock rises by one per second.
    /// WaitForSeconds uses scaled time, so the count halts while Time.timeScale is 0.
    /// </summary>
    IEnumerator ClockTime(float delay)
    {
        yield return new WaitForSeconds(delay);
        CountClock++;
        StartCoroutine(ClockTime(1f));

    }

    public void SetClock()
    {
        // Each call starts another chain, so calling this twice without DisableClock would add two
        // per second.
        StartCoroutine(ClockTime(1f));
    }
    public void DisableClock()
    {
        // The clock is this manager's only coroutine.
        StopAllCoroutines();
    }

    public void SetarZPlayerPrefs()
    {
        VarSaves[0] = ZPlayerPrefs.GetInt("Max_Health");
        VarSaves[1] = ZPlayerPrefs.GetInt("Max_Energy");
        VarSaves[2] = ZPlayerPrefs.GetInt("Damage");
        VarSaves[3] = ZPlayerPrefs.GetInt("SkillPoint");
        VarSaves[4] = ZPlayerPrefs.GetInt("Diamond");
        VarSaves[5] = ZPlayerPrefs.GetInt("Levels");
        VarSaves[6] = ZPlayerPrefs.GetInt("FireballUp");
        VarSaves[7] = ZPlayerPrefs.GetInt("CirculoUp");
        VarSaves[8] = ZPlayerPrefs.GetInt("TeleportUp");
        VarSaves[9] = ZPlayerPrefs.GetInt("Current_Exp");
        VarSaves[10] = ZPlayerPrefs.GetInt("Max_Exp");
        VarSaves[11] = ZPlayerPrefs.GetInt("UpEnergy");
        VarSaves[12] = ZPlayerPrefs.GetInt("UpDamage");
        VarSaves[13] = ZPlayerPrefs.GetInt("UpHealth");
        VarSaves[14] = ZPlayerPrefs.GetInt("Weapons");
        VarSaves[15] = ZPlayerPrefs.GetInt("SensX");
        VarSaves[16] = ZPlayerPrefs.GetInt("CurrentFireBall");
        VarSaves[17] = ZPlayerPrefs.GetInt("CurrentCirculo");
        VarSaves[18] = ZPlayerPrefs.GetInt("CurrentTeleport");
        VarSaves[19] = ZPlayerPrefs.GetInt("Ranking");
        VarSaves[20] = ZPlayerPrefs.GetInt("Save");
        VarSaves[21] = ZPlayerPrefs.GetInt("Graphic");
        VarSaves[22] = ZPlayerPrefs.GetInt("video");
        VarSaves[23] = ZPlayerPrefs.GetInt("videoG");
        VarSaves[24] = ZPlayerPrefs.GetInt("videoR");
        VarSaves[25] = ZPlayerPrefs.GetInt("FirstLogin");

        login = ZPlayerPrefs.GetString("Login");
        senha = ZPlayerPrefs.GetString("Senha");
        // bAtivo is raised only after every slot, the login and senha have been read.
        bAtivo = true;
    }
    public void SetarVariavel()
    {
        // Writes back in the same index order that SetarZPlayerPrefs reads.
        ZPlayerPrefs.SetInt("Max_Health", VarSaves[0]);
        ZPlayerPrefs.SetInt("Max_Energy", VarSaves[1]);
        ZPlayerPrefs.SetInt("Damage", VarSaves[2]);
        ZPlayerPrefs.SetInt("SkillPoint", VarSaves[3]);
        ZPlayerPrefs.SetInt("Diamond", VarSaves[4]);
        ZPlayerPrefs.SetInt("Levels", VarSaves[5]);
        ZPlayerPrefs.SetInt("FireballUp", VarSaves[6]);
        ZPlayerPrefs.SetInt("CirculoUp", VarSaves[7]);
        ZPlayerPrefs.SetInt("TeleportUp", VarSaves[8]);
        ZPlayerPrefs.SetInt("Current_Exp", VarSaves[9]);
        ZPlayerPrefs.SetInt("Max_Exp", VarSaves[10]);
        ZPlayerPrefs.SetInt("UpEnergy", VarSaves[11]);
        ZPlayerPrefs.SetInt("UpDamage", VarSaves[12]);
        ZPlayerPrefs.SetInt("UpHealth", VarSaves[13]);
        ZPlayerPrefs.SetInt("Weapons", VarSaves[14]);
        ZPlayerPrefs.SetInt("SensX", VarSaves[15]);
        ZPlayerPrefs.SetInt("CurrentFireBall", VarSaves[16]);
        ZPlayerPrefs.SetInt("CurrentCirculo", VarSaves[17]);
        ZPlayerPrefs.SetInt("CurrentTeleport", VarSaves[18]);
        ZPlayerPrefs.SetInt("Ranking", VarSaves[19]);
        ZPlayerPrefs.SetInt("Save", VarSaves[20]);
        ZPlayerPrefs.SetInt("Graphic", VarSaves[21]);
        ZPlayerPrefs.SetInt("video", VarSaves[22]);
        ZPlayerPrefs.SetInt("videoG", VarSaves[23]);
        ZPlayerPrefs.SetInt("videoR", VarSaves[24]);
        ZPlayerPrefs.SetInt("FirstLogin", VarSaves[25]);


        ZPlayerPrefs.SetString("Login", login);
        ZPlayerPrefs.SetString("Senha", senha);

    }
}
