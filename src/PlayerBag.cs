/*
 * Holds the colour object a player carries and drops it with E for Player1 or L for Player2,
 * crediting its name to that player's realm when the player is inside it.
 */
using UnityEngine;

public class PlayerBag : MonoBehaviour
{
    public GameObject color = null;
    public GameObject player;
    public bool canGetColor = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if ((player.name.Equals("Player1") && Input.GetKeyDown(KeyCode.E) && this.color != null) ||
            (player.name.Equals("Player2") && Input.GetKeyDown(KeyCode.L) && this.color != null) ) {
            this.dropColor();
        }
    }

    void dropColor() {
        PlayerInsideRealm playerInsideRealm = null;
        // Checks Realm1 then Realm2 for the one assigned to this player; if neither matches, the
        // loop ends with Realm2 selected.
        for (int i = 1; i <= 2; i++) {
            string name = "Realm" + i.ToString();
            playerInsideRealm = GameObject.Find(name).GetComponent<PlayerInsideRealm>();
            if (playerInsideRealm.player == player) break;
        }
        if (playerInsideRealm.isInside) {
            ColorCollision colorCollision = color.GetComponent<ColorCollision>();
            playerInsideRealm.insertColor(colorCollision.color);
        }
        // Pickup stays blocked for one second, because ColorCollision takes a colour only while
        // canGetColor is true.
        this.canGetColor = false;
        // The colour is placed at the player's x and y but keeps its own z.
        this.color.transform.position = new Vector3(transform.position.x, transform.position.y, 0) + new Vector3(0, 0, color.transform.position.z);
        this.color = null;

        Invoke("resetDropPenalty", 1f);
    }

    void resetDropPenalty() {
        this.canGetColor = true;
    }
}
