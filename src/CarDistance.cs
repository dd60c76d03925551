/*
 * Shows how far the car is from where it stood when Start ran, as a straight line and not as path
 * length, and a score of twice that distance. For example, a car 10.5 m from its start shows
 * "Distance: 10.5m" and "Score: 21".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CarDistance : MonoBehaviour
{
    public float carCoveredDistance;
    public Text distanceText;
    Vector3 lastPosition;
    public float CarScore;
    public Text ScoreText;

    public Rigidbody rb;

    public float currentDistance;
    // Start is called before the first frame update

    void Awake() {

        rb = this.GetComponent<Rigidbody>();
        // Zeroes any velocity on the Rigidbody before the first frame.
        rb.velocity = new Vector3(0,0,0);

        
    }
    void Start()
    {

        carCoveredDistance = 0;

        // Set only once, so every later distance is measured from this start point.
        lastPosition = transform.position;
        
    }

    // Update is called once per frame
    void Update()
    {
        carCoveredDistance = Vector3.Distance(transform.position, lastPosition);
        // Rounds to two decimals before display, so 12.3456 becomes 12.35.
        carCoveredDistance = (float)Math.Round(carCoveredDistance, 2);
        currentDistance = carCoveredDistance;
        CarScore = currentDistance * 2;
        
        distanceText.text = "Distance: " + carCoveredDistance.ToString() + "m";
        ScoreText.text = "Score: " + CarScore.ToString();

    }

    
}
