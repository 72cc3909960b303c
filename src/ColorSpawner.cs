/*
 * Spawns a randomly chosen prefab from colors every two seconds at a random point near a fixed
 * centre, then picks the next point right after each spawn.
 */
using UnityEngine;

public class ColorSpawner : MonoBehaviour
{
    public GameObject[] colors;
    private float spawningPositionX;
    private float spawningPositionY;
    private float centerPositionX = 28.14f;
    private float centerPositionY = -5.22f;

    /// <summary>
    /// Each axis moves from the centre by a random 0 to 15 units with a random sign, so X lands in
    /// 13.14 to 43.14 and Y in -20.22 to 9.78.
    /// </summary>
    private void setNewPosition() {
        var maxOffset = 15f;
        this.spawningPositionX = this.centerPositionX + Random.Range(0f, maxOffset) * (Random.Range(0, 2) == 0 ? -1 : 1);
        this.spawningPositionY = this.centerPositionY + Random.Range(0f, maxOffset) * (Random.Range(0, 2) == 0 ? -1 : 1);
    }

    // Start is called before the first frame update
    void Start()
    {
        this.setNewPosition();
        Invoke("spawnColor", 2f);


    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Nothing calls this; spawning goes through spawnColor.
    /// </summary>
    void spawnColorOnPosition(GameObject color, float x, float y) {
        Instantiate(color, new Vector3(x, y, -10), new Quaternion(0, 0, 0, 0));
        this.setNewPosition();
    }

    void spawnColor() {
        // The integer Range excludes its upper bound, so every index it returns is valid; an empty
        // colors array makes this indexing throw.
        var index = Random.Range(0, this.colors.Length);
        Instantiate(this.colors[index], new Vector3(spawningPositionX, spawningPositionY, -10), new Quaternion(0, 0, 0, 0));
        this.setNewPosition();
        Invoke("spawnColor", 2f);
    }
}
