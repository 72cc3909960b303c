/*
 * Tracks whether its assigned player is inside this realm's trigger and collects distinct colour
 * names dropped there, swapping castles when the third distinct name arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInsideRealm : MonoBehaviour
{
    public GameObject player;
    public bool isInside = false;
    public List<string> colors;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Repeated names are ignored, so with inputs a, b, a, c the swap happens on the fourth call; a
    /// later distinct name is stored, but Count is then 4, so no second swap occurs.
    /// </summary>
    public void insertColor(string color) {
        foreach (string c in this.colors) {
            if (c.Equals(color))
                return;
        }

        Debug.Log("Inserting " + color);

        this.colors.Add(color);

        if (this.colors.Count == 3) {
            var realmNumber = this.player.name.Equals("Player1") ? 1 : 2;
            var castleEasy = GameObject.Find("castrelobandear_" + realmNumber);
            // The position is read before Destroy so the colourful castle can be moved to where
            // the removed one stood.
            var castlePosition = castleEasy.transform.position;

            Destroy(castleEasy);

            var castleHard = GameObject.Find("castrelobandearcolorido" + realmNumber);
            castleHard.transform.position = castlePosition;
        }
    }

    /// <summary>
    /// Stay keeps isInside true on every physics step while the player overlaps the trigger, and
    /// exit clears it.
    /// </summary>
    void OnTriggerStay2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player") && other.gameObject == player) {
            isInside = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player") && other.gameObject == player) {
            isInside = false;
        }
    }
}
