using ControlFreak2;
using UnityEngine;

/// <summary>
/// On the main camera: "Mouse X" turns the player body and "Mouse Y" tilts the camera, both times
/// the stored sensitivity.
/// </summary>
public class PlayerLook : MonoBehaviour
{
    [SerializeField] private Transform playerBody;
    [SerializeField] private float mouseSensitivity;

    private float xAxisClamp;

    void Start()
    {
        SetMouseSensitivityX();
    }

    /// <summary>
    /// VarSaves[15] is the stored sensitivity.
    /// </summary>
    public void SetMouseSensitivityX()
    {
        mouseSensitivity = GameManager.instance.VarSaves[15];
    }

    void Update()
    {
        float mouseX = CF2Input.GetAxis("Mouse X") * mouseSensitivity;
        float mouseY = CF2Input.GetAxis("Mouse Y") * mouseSensitivity;

        // The tilt stops at straight up and straight down.
        xAxisClamp = Mathf.Clamp(xAxisClamp + mouseY, -90f, 90f);
        transform.localRotation = Quaternion.Euler(-xAxisClamp, 0f, 0f);
        playerBody.Rotate(0f, mouseX, 0f);
    }
}
