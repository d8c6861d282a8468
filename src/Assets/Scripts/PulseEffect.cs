using UnityEngine;

public class PulseEffect : MonoBehaviour
{
    public float speed = 1.0f;
    public Vector3 strength = new Vector3(0.1f, 0.1f, 0);
    private Vector3 originalSize;
    // Start is called before the first frame update
    void Start()
    {
        originalSize = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Adds strength times a sine wave. With the defaults, x and y swing ±0.1 around the start
        // scale and z stays fixed.
        transform.localScale = originalSize + strength * Mathf.Sin(Time.time * speed);
    }
}
