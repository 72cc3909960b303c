using UnityEngine;

public class ColorCollision : MonoBehaviour
{
    public string color;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// playerBag is null for objects without PlayerBag, and the &amp;&amp; order only guards it if
    /// they are not tagged Player.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        PlayerBag playerBag = other.gameObject.GetComponent<PlayerBag>();
        if (other.gameObject.CompareTag("Player") && playerBag.color == null && playerBag.canGetColor) {
            playerBag.color = gameObject;
            playerBag.canGetColor = false;
            // Parks the pickup off the arena while it is carried instead of destroying it.
            gameObject.transform.position = new Vector3(30, 30, gameObject.transform.position.z);
        }
    }
}
