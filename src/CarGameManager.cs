/*
 * Handles the car's pickups and wall exits through trigger callbacks. Entering a tagged pickup
 * applies a temporary change, such as removing drag, enlarging the car or starting a light timer.
 * It also slides a UI panel in with LeanTween and starts a coroutine that undoes the change after
 * a fixed delay. A lighting pickup sets lightCollisionBool, which Update counts down from 10
 * seconds while making the car blink. While that flag is set, leaving a wall teleports the car to
 * revivePoint, which ReviveFunc refreshes every 3 seconds. Without it, the car explodes after 1
 * second, and Levels.failedBool is set 1 second later. Pickups also update static counters on
 * probsSpawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using System;

public class CarGameManager : MonoBehaviour
{
    public Transform Car;
    public Rigidbody rigidBody;
    public GameObject myCar;
    public GameObject chasis;
    public GameObject wheels;
    public probsSpawning probsspawningScript;
    public float blinkingtime;
    public Text lightCollisionTimerText;
    /// <summary>
    /// Seconds left on the lighting effect; Update resets it to 10 once it drops below zero.
    /// </summary>
    public float LightCollisionTimer = 10f;
    public bool lightCollisionBool;
    public GameObject lightobj;
    public probsSpawning probsSpawningScript;
    
    public GameObject[] barrierHurdles;
    public GameObject[] walls;
    public GameObject CarBody;
    public GameObject CarDoors;
    public GameObject FL;
    public GameObject FR;
    public GameObject BL;
    public GameObject BR;
    public Transform revivePoint;
    public ParticleSystem CarExplosion;
    public ParticleSystem BatteryEffect;
    public ParticleSystem LightningEffect;
    public ParticleSystem CupEffect;
    public Transform spawnPoint;
    public Transform batteryEffectPoint;
    public Transform LightningEffectPoint;
    public Transform cupEffectPoint;
    public GameObject batteryCollisionPanel;
    public GameObject CupCollisionPanel;
    public GameObject LightningCollisionPanel;
    
    public CameraMotionBlur Blur;





    void Start()
    {
        lightobj.SetActive(false);
        // Replaces any value set in the inspector with the first active CameraMotionBlur found in
        // the scene.
        Blur = FindObjectOfType<CameraMotionBlur>();
        revivePoint.position = Car.position;
        // Samples the car position every 3 seconds after a 0.3 second start, so a revive returns
        // the car to where it was up to 3 seconds earlier.
        InvokeRepeating("ReviveFunc", 0.3f , 3f);
        
    }

    // Update is called once per frame
    void Update()
    {
        

        if (lightCollisionBool == true) {
            lightobj.SetActive(true);
            LightCollisionTimer -= Time.deltaTime;
            // Each frame subtracts the frame time, rounds to two decimals and shows it, for
            // example 9.98 as "9.98sec". It also calls blink, which hides the car and starts
            // another 0.5 second coroutine to show it again.
            if (LightCollisionTimer > 0 ) {

                LightCollisionTimer = (float)Math.Round(LightCollisionTimer, 2);
                lightCollisionTimerText.text = LightCollisionTimer.ToString() + "sec";
                blink ();
            }

        }
        // Checked outside the flag block, so ending the effect turns the light off and slides the
        // panel out to x 550. The timer is reset to 10 for the next pickup.
        if (LightCollisionTimer < 0) {

            lightCollisionBool = false;
            lightobj.SetActive(false);
            LeanTween.moveX(LightningCollisionPanel.GetComponent<RectTransform>(), 550, 0.1f).setDelay(0.1f);
            LightCollisionTimer = 10f;
        }

        
    }


    void OnTriggerExit(Collider col) {
        if(col.gameObject.tag == "wall") {
            // With the lighting effect active, a wall exit is not a failure: the fail flag is
            // cleared and the car jumps back to the last sampled point.
            if (lightCollisionBool == true) {
                Levels.failedBool = false;
                Car.position = revivePoint.position;
                LightningCollisionPanel.SetActive(false);

            }
            else {
                batteryCollisionPanel.SetActive(false);
                CupCollisionPanel.SetActive(false);

                // Without the lighting effect, the car explodes and the level fails about 2
                // seconds later through explosionDelay and failedDelay.
                StartCoroutine(explosionDelay());
               
            }
        }

    }

     void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "probsRespawn") {
            probsSpawning.respawnBool = true;
            probsSpawning.numberofBatteries = 0;
        }

        if (col.gameObject.tag == "battery") {
            LeanTween.moveX(batteryCollisionPanel.GetComponent<RectTransform>(), 150, 0.1f).setDelay(0.1f);
            // Blur and zero drag last until batteryDelay restores them 5 seconds later.
            Blur.enabled = true;
            rigidBody.drag = 0;
            col.transform.localRotation = Quaternion.identity;
            GameObject batteryObj = Instantiate(BatteryEffect.gameObject,col.transform.position,Quaternion.identity) as GameObject;
            batteryObj.GetComponent<ParticleSystem>().Play();
            Destroy(batteryObj, 1f);
            Destroy(col.gameObject);
            probsSpawning.numberofBatteries -= 1;
            StartCoroutine (batteryDelay());
            
        }

        if (col.gameObject.tag == "cup") {

            // Turns the barriers non-kinematic so collisions can push them; cupDelay makes them
            // kinematic again after 8 seconds.
            for(int i = 0; i < barrierHurdles.Length; ++i) {
                Rigidbody rb = barrierHurdles[i].GetComponent<Rigidbody>();
                rb.isKinematic = false;
            }
            LeanTween.moveX(CupCollisionPanel.GetComponent<RectTransform>(), 50, 0.1f).setDelay(0.1f);
            // Multiplies the current scale by 1.3, so scale 1 becomes 1.3 and a second cup becomes
            // 1.69. cupDelay then sets the scale to exactly (1,1,1), not back to the previous
            // value.
            transform.localScale = new Vector3(this.transform.localScale.x * 1.3f, this.transform.localScale.y*1.3f, this.transform.localScale.z*1.3f);
            rigidBody.mass = 1000f;
            GameObject cupEffectObj = Instantiate(CupEffect.gameObject, col.transform.position, col.transform.rotation) as GameObject;
            cupEffectObj.GetComponent<ParticleSystem>().Play();
            Destroy(cupEffectObj, 3f);
            Destroy(col.gameObject);
            probsSpawning.numberofBatteries -= 1;
            StartCoroutine(cupDelay());
        }
        if (col.gameObject.tag == "lighting") {
            LightningCollisionPanel.SetActive(true);
            LeanTween.moveX(LightningCollisionPanel.GetComponent<RectTransform>(), -50, 0.1f).setDelay(0.1f);
            GameObject lightObj = Instantiate(LightningEffect.gameObject, col.transform.position, col.transform.rotation) as GameObject;
            lightObj.GetComponent<ParticleSystem>().Play();
            

            // Finds the light object by its clone name and removes it after 5 seconds.
            GameObject lightDestroy = GameObject.Find("Eternal Light(Clone)");
            Destroy(lightDestroy, 5f);
            StartCoroutine(lightDelay());
            Destroy(lightObj, 3f);
            Destroy(col.gameObject);
            probsSpawning.numberofBatteries -= 1;
            // Starts the countdown and blinking that Update runs.
            lightCollisionBool = true;
            StartCoroutine (forLoop ());
        }
    }
    void ReviveFunc() {
        revivePoint.position = Car.position;
        
    }
    /// <summary>
    /// Hides all six car renderers; blinkingEnmu shows them again after 0.5 seconds.
    /// </summary>
    void blink() {
        MeshRenderer body = CarBody.GetComponent<MeshRenderer>();
        body.enabled = false;

        MeshRenderer doors = CarDoors.GetComponent<MeshRenderer>();
        doors.enabled = false;

        MeshRenderer wheel1 = FL.GetComponent<MeshRenderer>();
        wheel1.enabled = false;

        MeshRenderer wheel2 = FR.GetComponent<MeshRenderer>();
        wheel2.enabled = false;

        MeshRenderer wheel3 = BL.GetComponent<MeshRenderer>();
        wheel3.enabled = false;

        MeshRenderer wheel4 = BR.GetComponent <MeshRenderer>();
        wheel4.enabled = false;

        StartCoroutine(blinkingEnmu());

    }

    IEnumerator forLoop () {
        yield return new WaitForSeconds(5f);
    }
    IEnumerator blinkingEnmu () {
        
        yield return new WaitForSeconds(0.5f);
        MeshRenderer body = CarBody.GetComponent<MeshRenderer>();
        body.enabled = true;

        MeshRenderer doors = CarDoors.GetComponent<MeshRenderer>();
        doors.enabled = true;

        MeshRenderer wheel1 = FL.GetComponent<MeshRenderer>();
        wheel1.enabled = true;

        MeshRenderer wheel2 = FR.GetComponent<MeshRenderer>();
        wheel2.enabled = true;

        MeshRenderer wheel3 = BL.GetComponent<MeshRenderer>();
        wheel3.enabled = true;

        MeshRenderer wheel4 = BR.GetComponent <MeshRenderer>();
        wheel4.enabled = true;
    }

    IEnumerator lightDelay () {
        yield return new WaitForSeconds(5f);
    }
    IEnumerator cupDelay () {
        yield return new WaitForSeconds(8f);
        for(int i = 0; i < barrierHurdles.Length; ++i) {
            Rigidbody rb = barrierHurdles[i].GetComponent<Rigidbody>();
                rb.isKinematic = true;
        }
        
        // Restores fixed values of scale 1 and mass 500, whatever they were before the cup.
        transform.localScale = new Vector3(1, 1, 1);
        rigidBody.mass = 500f;
        LeanTween.moveX(CupCollisionPanel.GetComponent<RectTransform>(), 550, 0.1f).setDelay(0.1f);
       
        
    }
    IEnumerator explosionDelay () {

        yield return new WaitForSeconds(1f);
        
        explosionSpawn();
        // Hides the car parts after the explosion spawns, leaving only the particle effect
        // visible.
        chasis.SetActive(false);
        wheels.SetActive(false);
        StartCoroutine(failedDelay());


    }
    IEnumerator failedDelay () {

        yield return new WaitForSeconds(1f);
        // Set one second after the explosion.
        Levels.failedBool = true;  
    }
    IEnumerator batteryDelay () {

        yield return new WaitForSeconds(5f);
 
        Blur.enabled = false;
        // Restores drag to 0.025 and slides the battery panel back out to x 550.
        rigidBody.drag = 0.025f;
        LeanTween.moveX(batteryCollisionPanel.GetComponent<RectTransform>(), 550, 1f).setDelay(0.5f);

    }
    void explosionSpawn() {

        GameObject explosion = Instantiate(CarExplosion.gameObject,transform.position,Quaternion.Euler(new Vector3(270,90f,0))) as GameObject;
        explosion.GetComponent<ParticleSystem>().Play();
        // Freezes position, then adds frozen rotation with a bitwise OR, and makes the body
        // kinematic so the wreck stays put. The explosion is removed after 2 seconds.
        rigidBody.constraints = RigidbodyConstraints.FreezePosition;
        rigidBody.constraints |= RigidbodyConstraints.FreezeRotation;

        rigidBody.isKinematic = true;
        Destroy(explosion, 2f);

    }
    void batteryEffectFunc() {
        Instantiate(BatteryEffect,batteryEffectPoint.position,batteryEffectPoint.rotation);
        BatteryEffect.Play();
    }
}
