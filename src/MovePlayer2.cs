/*
 * Mirrors MovePlayer for the second fighter: arrow keys move it, Space attacks, and its static
 * live is lowered by MovePlayer's attacks. Its position is copied to a static field each frame so
 * MovePlayer can test range, and each hit narrows Bar2. At zero or less health the live animator
 * flag is cleared and movement stops.
 */
using UnityEngine;

public class MovePlayer2 : MonoBehaviour
{
    // Start is called before the first frame update
    private Animator animator;
    private SpriteRenderer sprite;
    public GameObject enimy;
    public float speed = 2;
    private bool flagAtack = true;
    public int dam = 10;
    public static int live = 100;
    public int liveEdit; 
    public float runSpeed = 5.0f;
    public bool splitFlag = false;
    public float alcance = 1;
    private Rigidbody2D body;

    private static Vector2 position;
    void Start()
    {
        animator = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        body = GetComponent<Rigidbody2D>();
        body.gravityScale = 0;
        // splitFlag sets only the initial facing; later horizontal presses overwrite it.
        sprite.flipX = splitFlag;
        
    }

    // Update is called once per frame
    void Update()
    
    {
        position = transform.position;
        liveEdit = live;
        if(live > 0){
            animator.SetFloat("SpeedX", Mathf.Abs(body.velocity.x));
            animator.SetFloat("SpeedY", body.velocity.y);
            if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                body.velocity = new Vector2(1f * runSpeed, body.velocity.y);
                sprite.flipX = false;
            } 
            else if(Input.GetKeyDown(KeyCode.LeftArrow))
            {
                body.velocity = new Vector2(-1f * runSpeed, body.velocity.y);
                sprite.flipX = true;
            } else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow)){
                // Letting go of either horizontal arrow stops horizontal motion, and vertical
                // releases stop vertical motion independently.
                body.velocity = new Vector2(0f * runSpeed, body.velocity.y);
            }
            if(Input.GetKeyDown(KeyCode.UpArrow))
            {
                body.velocity = new Vector2(body.velocity.x, 1f * runSpeed);
                
            } 
            else if(Input.GetKeyDown(KeyCode.DownArrow))
            {
                body.velocity = new Vector2(body.velocity.x, -1f * runSpeed);
                
            }else if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.UpArrow)){
                body.velocity = new Vector2(body.velocity.x, 0f * runSpeed);
            }
            if(Input.GetKeyDown(KeyCode.Space) && flagAtack)
            {
                
                // Atack only applies damage; the Attack animation flag below is set whether or not
                // the rival was within alcance.
                Atack();
                
                flagAtack = false;
                animator.SetBool("Attack", true);
            }else if(Input.GetKeyUp(KeyCode.Space)){
                flagAtack = true;
                animator.SetBool("Attack", false);
            }
        }else{
           animator.SetBool("live", false);
            body.velocity = new Vector2(0f,0f);
        }
    }

    private void Atack(){
        // The rival's position comes from its most recent Update, compared with this fighter's
        // current transform.
        if (Vector2.Distance(MovePlayer.getPosition(), transform.position) <= alcance){
            MovePlayer.damage(dam);
        }
    }

    public static void damage(int dan){
        // Bar2 shifts left by half of what it loses, opposite to Bar1; with dan 10, Bar2 narrows
        // by 6 and moves 3 to the left.
        if (live > 0){
            live = live - dan;
            Bar2.UpdateBar(dan*0.6f);
        }else if(live < 0){
            live = 0;
        }
    }

    public static Vector2 getPosition(){
        return position;
    }
}
