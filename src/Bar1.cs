using UnityEngine;

public class Bar1 : MonoBehaviour
{
    // Start is called before the first frame update
    private Transform bar;
    private float scaleLive;
    private static Vector3 vetor;
    private static Vector3 position;
    void Start()
    {
        bar = GetComponent<Transform>();
        vetor = bar.localScale;
        position = bar.position;

    }

    // Update is called once per frame
    void Update()
    {
        // The bar is rewritten from the static fields every frame, so the static UpdateBar changes
        // show up on the next frame.
        bar.localScale = vetor;
        bar.position = position;
    }

    public static void UpdateBar(float dan)
    {
        // Shrinking width by dan and moving x right by dan/2 keeps the right edge fixed: width 10
        // losing 6 drops to 4 and the centre moves 3.
        vetor = new Vector3(vetor.x - dan, vetor.y, vetor.z);
        position = new Vector3(position.x + (dan/2), position.y, position.z);
    }
}
