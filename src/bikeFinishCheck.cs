using UnityEngine;

/// <summary>
/// Fails the level when the bike falls: while toCheck is set, a bike more than fallMargin below
/// LevelManager.bikePos has fallen. A revive sets toCheck again.
/// </summary>
public class bikeFinishCheck : MonoBehaviour
{
    public bool toCheck = true;
    public bool bikeFallen;
    public float fallMargin = 2;

    void Update()
    {
        if (!toCheck)
            return;
        bikeFallen = transform.position.y < FindObjectOfType<LevelManager>().bikePos.position.y - fallMargin;
        if (bikeFallen)
        {
            toCheck = false;
            Levels.failedBool = true;
        }
    }
}
