using UnityEngine;

/// <summary>
/// Turns around z at Speed degrees a second for Duration seconds, again on each enable.
/// </summary>
public class SpinFor : MonoBehaviour
{
    public float Speed = 360;
    public float Duration = 1;

    float elapsed;

    void OnEnable()
    {
        elapsed = 0;
    }

    void Update()
    {
        if (elapsed >= Duration)
            return;

        elapsed += Time.deltaTime;
        Vector3 angles = transform.localEulerAngles;
        angles.z += Speed * Time.deltaTime;
        transform.localEulerAngles = angles;
    }
}
