using UnityEngine;

/// <summary>
/// The guide arrow: it turns toward the next finish point, and counts a point as reached once the
/// player comes within reachDistance of it. CheckPoint is the number still to reach.
/// </summary>
public class ArrowPointer : MonoBehaviour
{
    public Transform[] finishPoint;
    public int CheckPoint;
    public float reachDistance = 5;

    Transform player;

    void Start()
    {
        finishPoint = FindObjectOfType<LevelManager>().finishPoint;
        CheckPoint = finishPoint.Length;
        player = GameObject.FindWithTag("Player").transform;
    }

    void Update()
    {
        if (CheckPoint == 0)
            return;
        Transform next = finishPoint[finishPoint.Length - CheckPoint];
        transform.LookAt(next);
        if (Vector3.Distance(player.position, next.position) < reachDistance)
            CheckPoint--;
    }
}
