using UnityEngine;

/// <summary>
/// Places a copy of each pickup (battery, cup, lighting) at its point, and again once the car has
/// passed a probsRespawn trigger.
/// </summary>
public class probsSpawning : MonoBehaviour
{
    // The pickups in the level; CarGameManager takes one off for each pickup taken.
    public static int numberofBatteries;
    public static bool respawnBool;

    public Transform[] points;
    // Inactive originals, one for each point.
    public GameObject[] probs;

    void Start()
    {
        Spawn();
    }

    void Update()
    {
        if (respawnBool)
        {
            Spawn();
            respawnBool = false;
        }
    }

    void Spawn()
    {
        for (int i = 0; i < points.Length; i++)
        {
            GameObject prob = Instantiate(probs[i], points[i].position, points[i].rotation) as GameObject;
            prob.SetActive(true);
            numberofBatteries++;
        }
    }
}
