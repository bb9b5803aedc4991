/*
 * Keeps a UI toggle in step with the auth service's RememberMe flag: OnEnable loads the current
 * value and subscribes, OnDisable unsubscribes, and each change writes back to the service.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoggedInWindowView : MonoBehaviour
{
    public Toggle RememberMe = null;

    private PlayFabAuthService _AuthService = PlayFabAuthService.Instance;

    private void OnEnable()
    {
        RememberMe.isOn = _AuthService.RememberMe;
        RememberMe.onValueChanged.AddListener(OnRememberMeChanged);
    }

    

    private void OnDisable()
    {
        RememberMe.onValueChanged.RemoveListener(OnRememberMeChanged);
    }


    private void OnRememberMeChanged(bool toggle)
    {
        _AuthService.RememberMe = toggle;
    }
}
