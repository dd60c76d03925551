/*
 * Applies the saved steering mode to the shared RCC_Settings singleton at scene start. It then
 * places the objects tagged "Player" and "bike" on spawn transforms assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public string instructions;

    public bool hasSingleFinishPoint;

    public Transform[] finishPoint;
    public NavMeshPath path;

    public Transform bikePlatform;
    public Transform bikePos;

    public Transform Player;
    public Transform InstPoint;

    public Transform bikeObj;

    public Transform bikeParkPoint;

    // Start is called before the first frame update
    void Start()
    {
        
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run gets button steering with
        // both flags off; any value outside 0–2 leaves the current RCC_Settings flags untouched.
        switch (PlayerPrefs.GetInt("Control"))
        {
            case 0:// btn
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                break;
            case 1: //tilt
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                break;
            case 2: // touch
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                break;
        }

        // FindWithTag yields null when no active object has the tag, making GetComponent throw;
        // InstPoint must also be assigned.
        Player = GameObject.FindWithTag("Player").GetComponent<Transform>();
        Player.position = InstPoint.position;
        Player.rotation = InstPoint.rotation;

        // Same placement for the bike, copying bikePos's position and rotation; a missing "bike"
        // tag throws here.
        bikeObj = GameObject.FindWithTag("bike").GetComponent<Transform>();
        bikeObj.position = bikePos.position;
        bikeObj.rotation = bikePos.rotation;
    }

    void Update()
    {
    }
}
