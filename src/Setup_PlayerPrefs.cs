/*
 * Sets up ZPlayerPrefs at scene load and writes a default for each player stat or setting that is
 * not stored yet, so later reads find a value. The first instance is kept across scene loads, but
 * every instance's Awake still runs the initialization and the key checks. Values that already
 * exist are left untouched, since the Get calls in those branches only read.
 */
using UnityEngine;

public class Setup_PlayerPrefs : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and stays true for the rest of the run once set.
    /// </summary>
    static bool created = false;

    void Awake()
    {
       
        // Only the first instance to wake marks its object to survive scene loads; later instances
        // stay tied to their scene but are not destroyed.
        if (!created)
        {
            DontDestroyOnLoad(gameObject);
            created = true;
        }
        // Called before any HasKey, Get or Set below, so each of them runs after ZPlayerPrefs has
        // its password and salt.
        ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD", "YOUR_PREFS_SALT");
        // Each block follows one pattern: if the key exists it is read and the value ignored,
        // otherwise a default is set, so a fresh save starts with Levels 1, Max_Health 100,
        // Max_Energy 100 and Damage 10.
        if (ZPlayerPrefs.HasKey("Levels") == true)
            ZPlayerPrefs.GetInt("Levels");
        else
            ZPlayerPrefs.SetInt("Levels", 1);

        if (ZPlayerPrefs.HasKey("Max_Health") == true)
            ZPlayerPrefs.GetInt("Max_Health");
        else
            ZPlayerPrefs.SetInt("Max_Health", 100);

        if (ZPlayerPrefs.HasKey("Max_Energy") == true)
            ZPlayerPrefs.GetInt("Max_Energy");
        else
            ZPlayerPrefs.SetInt("Max_Energy", 100);

        if (ZPlayerPrefs.HasKey("Damage") == true)
            ZPlayerPrefs.GetInt("Damage");
        else
            ZPlayerPrefs.SetInt("Damage", 10);

        if (ZPlayerPrefs.HasKey("Force") == true)
            ZPlayerPrefs.GetInt("Force");
        else
            ZPlayerPrefs.SetInt("Force", 0);

        if (ZPlayerPrefs.HasKey("Current_Exp") == true)
            ZPlayerPrefs.GetInt("Current_Exp");
        else
            ZPlayerPrefs.SetInt("Current_Exp", 0);

        // Max_Exp starts at 100, the threshold that Current_Exp is compared against when
        // experience is picked up.
        if (ZPlayerPrefs.HasKey("Max_Exp") == true)
            ZPlayerPrefs.GetInt("Max_Exp");
        else
            ZPlayerPrefs.SetInt("Max_Exp", 100);

        if (ZPlayerPrefs.HasKey("SensX") == true)
            ZPlayerPrefs.GetInt("SensX");
        else
            ZPlayerPrefs.SetInt("SensX", 2);

        if (ZPlayerPrefs.HasKey("Graphic") == true)
            ZPlayerPrefs.GetInt("Graphic");
        else
            ZPlayerPrefs.SetInt("Graphic", 3);

        if (ZPlayerPrefs.HasKey("Weapons") == true)
            ZPlayerPrefs.GetInt("Weapons");
        else
            ZPlayerPrefs.SetInt("Weapons", 0);

        if (ZPlayerPrefs.HasKey("UpHealth") == true)
            ZPlayerPrefs.GetInt("UpHealth");
        else
            ZPlayerPrefs.SetInt("UpHealth", 0);

        if (ZPlayerPrefs.HasKey("UpEnergy") == true)
            ZPlayerPrefs.GetInt("UpEnergy");
        else
            ZPlayerPrefs.SetInt("UpEnergy", 0);

        if (ZPlayerPrefs.HasKey("UpDamage") == true)
            ZPlayerPrefs.GetInt("UpDamage");
        else
            ZPlayerPrefs.SetInt("UpDamage", 0);

        // The three skill blocks seed their upgrade values of 5, 3 and 2, while their Current
        // counters start at 0.
        if (ZPlayerPrefs.HasKey("FireballUp") == true)
            ZPlayerPrefs.GetInt("FireballUp");
        else
            ZPlayerPrefs.SetInt("FireballUp", 5);

        if (ZPlayerPrefs.HasKey("CirculoUp") == true)
            ZPlayerPrefs.GetInt("CirculoUp");
        else
            ZPlayerPrefs.SetInt("CirculoUp", 3);

        // TeleportUp is the only key here stored as a float rather than an int.
        if (ZPlayerPrefs.HasKey("TeleportUp") == true)
            ZPlayerPrefs.GetFloat("TeleportUp");
        else
            ZPlayerPrefs.SetFloat("TeleportUp", 2);

        if (ZPlayerPrefs.HasKey("CurrentFireBall") == true)
            ZPlayerPrefs.GetInt("CurrentFireBall");
        else
            ZPlayerPrefs.SetInt("CurrentFireBall", 0);

        if (ZPlayerPrefs.HasKey("CurrentCirculo") == true)
            ZPlayerPrefs.GetInt("CurrentCirculo");
        else
            ZPlayerPrefs.SetInt("CurrentCirculo", 0);

        if (ZPlayerPrefs.HasKey("CurrentTeleport") == true)
            ZPlayerPrefs.GetInt("CurrentTeleport");
        else
            ZPlayerPrefs.SetInt("CurrentTeleport", 0);

        if (ZPlayerPrefs.HasKey("SkillPoint") == true)
            ZPlayerPrefs.GetInt("SkillPoint");
        else
            ZPlayerPrefs.SetInt("SkillPoint", 0);

        if (ZPlayerPrefs.HasKey("Ranking") == true)
            ZPlayerPrefs.GetInt("Ranking");
        else
            ZPlayerPrefs.SetInt("Ranking", 0);

        if (ZPlayerPrefs.HasKey("Login") == true)
            ZPlayerPrefs.GetString("Login");
        else
            ZPlayerPrefs.GetString("Login", string.Empty);

        if (ZPlayerPrefs.HasKey("Senha") == true)
            ZPlayerPrefs.GetString("Senha");
        else
            ZPlayerPrefs.GetString("Senha", string.Empty);

        if (ZPlayerPrefs.HasKey("Save") == true)
            ZPlayerPrefs.GetInt("Save");
        else
            ZPlayerPrefs.GetInt("Save", 0, encrypt: true);

        if (ZPlayerPrefs.HasKey("FirstLogin") == true)
            ZPlayerPrefs.GetInt("FirstLogin");
        else
            ZPlayerPrefs.GetInt("FirstLogin", 0, encrypt: true);

        // The three video flags start at 0 when absent.
        if (ZPlayerPrefs.HasKey("video") == true)
            ZPlayerPrefs.GetInt("video");
        else
            ZPlayerPrefs.SetInt("video", 0);

        if (ZPlayerPrefs.HasKey("videoG") == true)
            ZPlayerPrefs.GetInt("videoG");
        else
            ZPlayerPrefs.SetInt("videoG", 0);

        if (ZPlayerPrefs.HasKey("videoR") == true)
            ZPlayerPrefs.GetInt("videoR");
        else
            ZPlayerPrefs.SetInt("videoR", 0);
    }
}
