/*
 * Reads and writes PlayFab user data for the player whose ID LoginPlay holds. Each requested key
 * is copied into GameManager.VarSaves at its position in the name array, and the local value is
 * uploaded for any key the server lacks.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;

public class PlayDataSave : MonoBehaviour
{
    [SerializeField]
    LoginPlay loginScript;

    private void Awake()
    {
        // Requires a LoginPlay on the same GameObject; this overwrites any reference set in the
        // Inspector.
        loginScript = GetComponent<LoginPlay>();
    }

    public void SetUserData(string dataName, string value)
    {
        var request = new UpdateUserDataRequest
        {

            Data = new Dictionary<string, string>{
                { dataName, value }                
            }
        };
        PlayFabClientAPI.UpdateUserData(request, result => {
            Debug.Log("Successfully updated user data");
            

        },
            error => {
                Debug.Log("Got error setting user data Ancestor to Arthur");
                Debug.Log(error.GenerateErrorReport());

            });
    }


    public void GetUserData(string[] dataName)
    {
        // Keys is null, so the request carries no key filter and the loop below picks out the
        // wanted names.
        var request = new GetUserDataRequest { PlayFabId = loginScript.playfabId, Keys = null };
        PlayFabClientAPI.GetUserData(request, result => {
            for(int i = 0; i < dataName.Length; i++)
            {
                if (result.Data.ContainsKey(dataName[i]))
                {
                    string value = result.Data[dataName[i]].Value;
                    // Convert.ToInt32 throws on a non-numeric stored value. Missing keys are
                    // written back from the same index, so an account without data is seeded from
                    // local values, for example "Damage" from VarSaves[2].
                    GameManager.instance.VarSaves[i] = System.Convert.ToInt32(value);
                    GameManager.instance.SetarVariavel();
                }
                else
                {
                    SetUserData(dataName[i], GameManager.instance.VarSaves[i].ToString());
                }
            }

        }, (error) => {
            Debug.Log(error.GenerateErrorReport());
        });
    }

    private void OnError(PlayFabError obj)
    {
        print("error");

    }

    private void Onsucces(GetUserDataResult obj)
    {
        print(obj.Data.Count);
        print("sucesss");
    }

}
