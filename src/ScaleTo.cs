using UnityEngine;

/// <summary>
/// Scales from the resting scale (the one at Awake) to To over Duration seconds, again on each enable.
/// </summary>
public class ScaleTo : MonoBehaviour
{
    public Vector3 To = Vector3.one * 1.2f;
    public float Duration = 0.5f;

    Vector3 from;
    float elapsed;

    void Awake()
    {
        from = transform.localScale;
    }

    void OnEnable()
    {
        elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.localScale = Vector3.Lerp(from, To, elapsed / Duration);
    }
}
