/*
 * Singleton that moves the player each frame with CharacterController.SimpleMove from named
 * CF2Input axes, which applies gravity itself. It also runs a curve-driven jump coroutine and
 * offers a three-second slowdown that PlayerControls starts. The jump pushes upward with Move each
 * frame until the controller lands or touches a ceiling.
 */
using ControlFreak2;
using System.Collections;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{



    [SerializeField] private string horizontalInputName;
    [SerializeField] private string verticalInputName;
    [SerializeField] private float movementSpeed;

    CharacterController charController;

    [SerializeField] private AnimationCurve jumpFallOff;
    [SerializeField] private float jumpMultiplier;
    [SerializeField] private KeyCode jumpKey;

    public static PlayerMovement instance;

    private bool isJumping;

	void Awake()
	{
        charController = GetComponent<CharacterController>();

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

    public void setLentidao()
    {
        StartCoroutine(Lentidao(3));
    }
    IEnumerator Lentidao(float delay)
    {
        // Speed drops to 3 and is set to 7 after the delay, whatever it was before. The slow
        // overlay from PlayerControls is hidden at the same moment.
        movementSpeed = 3;
        yield return new WaitForSeconds(delay);
        PlayerControls.instance._screenHeartbeat2.SetActive(false);
        movementSpeed = 7;
    }

    
    private void Update()
    {
        PlayerMove();
    }

    private void PlayerMove()
    {
        var horizontalInput = CF2Input.GetAxis(horizontalInputName) * movementSpeed;
        var verticalInput = CF2Input.GetAxis(verticalInputName) * movementSpeed;

        // The horizontal axis scales transform.forward, and the vertical axis scales
        // transform.right, which is then subtracted.
        var forwardMovement = transform.forward * horizontalInput;
        var rightMovement = transform.right * verticalInput;

        charController.SimpleMove(forwardMovement - rightMovement);

        JumpInput();

    }

    private void JumpInput()
    {
        // isJumping blocks a new jump until the running one has finished.
        if (CF2Input.GetKeyDown(jumpKey) && !isJumping)
        {
            isJumping = true;
            StartCoroutine(JumpEvent());
        }
    }

    private IEnumerator JumpEvent()
    {
        // slopeLimit is raised to 90 for the jump and set back to 45 afterwards.
        charController.slopeLimit = 90.0f;
        float timeInAir = 0.0f;

        // The loop body runs at least once, so the first frame still lifts the player while
        // grounded. timeInAir samples jumpFallOff, so the curve sets the upward speed over time.
        do
        {
            float jumpForce = jumpFallOff.Evaluate(timeInAir);
            charController.Move(Vector3.up * jumpForce * jumpMultiplier * Time.deltaTime);
            timeInAir += Time.deltaTime;
            yield return null;
        } while (!charController.isGrounded && (charController.collisionFlags & CollisionFlags.Above) == 0);

        charController.slopeLimit = 45.0f;
        isJumping = false;
    }
}
