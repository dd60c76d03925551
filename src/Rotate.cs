using UnityEngine;

/// <summary>
/// Turns its object steadily about its up axis while enabled, speed degrees a second.
/// </summary>
public class Rotate : MonoBehaviour
{
    public float speed = 30;

    void Update()
    {
        transform.Rotate(Vector3.up * speed * Time.deltaTime);
    }
}
