using UnityEngine;

/// <summary>
/// Moves the local position from From to To over Duration seconds, again on each enable.
/// </summary>
public class MoveTo : MonoBehaviour
{
    public Vector3 From, To;
    public float Duration = 0.5f;

    float elapsed;

    void OnEnable()
    {
        elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(From, To, elapsed / Duration);
    }
}
