/*
 * Spawns the special prefab once the fire area spell is armed and fully charged. It spawns where
 * the view ray hits within 10 units, or 10 units ahead when nothing is hit, then clears the charge
 * and the arming flag.
 */
using UnityEngine;

public class SpecialRayCast : MonoBehaviour
{
    RaycastHit lastRaycastHit;
    public GameObject spawnerEspecial;
    public GameObject position;
    int LayeredMask;
    Vector3 pointAhead;
    public Camera Cam;

    private float range = 10.0f;
    // Start is called before the first frame update
    void Start()
    {
        range = 10.0f;
    }


    GameObject GetLockedObject()
    {

        Vector3 origingCam = position.transform.position;
       
        Vector3 directionCam = Cam.transform.forward;

        // The ray starts at the position object but points along Cam's forward direction, while
        // the fallback point uses Camera.main.
        if (Physics.Raycast(origingCam, directionCam, out lastRaycastHit, range, LayeredMask))
        {
            return lastRaycastHit.collider.gameObject;
        }
        return null;
    }

    // Update is called once per frame
    void Update()
    {
        LayeredMask = 11;
        pointAhead = Camera.main.transform.position + Camera.main.transform.forward * range;

        if (MagiaAreaDeFogo.Ativar == true && MagiaAreaDeFogo.ValorEspecialCharge == 100f)
        {

            if (GetLockedObject() != null)
            {

                Instantiate(spawnerEspecial, lastRaycastHit.point, spawnerEspecial.transform.rotation);
                MagiaAreaDeFogo.ValorEspecialCharge = 0;
                MagiaAreaDeFogo.Ativar = false;
            }
            else if (GetLockedObject() == null)
            {
                Instantiate(spawnerEspecial, pointAhead, spawnerEspecial.transform.rotation);
                MagiaAreaDeFogo.ValorEspecialCharge = 0;
                MagiaAreaDeFogo.Ativar = false;
            }
        }

    }
       
    
    
}
