/*
 * Moves the first fighter with WASD and attacks with Q, keeping its health in a static field that
 * MovePlayer2 lowers through damage. Each frame it copies its position to a static field so the
 * rival can check range, and each hit it takes narrows Bar1. Once live is zero or below, input is
 * ignored, the live animator flag is cleared and the body is stopped.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    // Start is called before the first frame update
    private Animator animator;
    private SpriteRenderer sprite;
    public GameObject enimy;
    public float speed = 2;
    private bool flagAtack = true;
    /// <summary>
    /// Static, so every MovePlayer instance shares it and other classes change it without holding a
    /// reference.
    /// </summary>
    public static int live = 100;
    public int dam = 10;
    public int liveEdit; 
    public float runSpeed = 5.0f;
    public bool splitFlag = false;
    public float alcance = 1;
    private Rigidbody2D body;
    private static Vector2 position;
    private static int  initLive;
    void Start()
    {
        animator = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        body = GetComponent<Rigidbody2D>();
        body.gravityScale = 0;
        sprite.flipX = splitFlag;
        initLive = live;
        
    }

    // Update is called once per frame
    void Update()
    
    {
        // Position is stored before input handling, so MovePlayer2 measures range against this
        // object's most recent Update.
        liveEdit =live;
        position = transform.position;
        if(live > 0){
            animator.SetFloat("SpeedX", Mathf.Abs(body.velocity.x));
            animator.SetFloat("SpeedY", body.velocity.y);
            // Velocity changes only on press and release frames and persists between them because
            // gravity is zero; releasing either A or D zeroes x, even while the other key is still
            // held.
            if(Input.GetKeyDown(KeyCode.D))
            {
                body.velocity = new Vector2(1f * runSpeed, body.velocity.y);
                sprite.flipX = false;
            } 
            else if(Input.GetKeyDown(KeyCode.A))
            {
                body.velocity = new Vector2(-1f * runSpeed, body.velocity.y);
                sprite.flipX = true;
            } else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
            {
                body.velocity = new Vector2(0f * runSpeed, body.velocity.y);
            }
            if(Input.GetKeyDown(KeyCode.W))
            {
                body.velocity = new Vector2(body.velocity.x, 1f * runSpeed);
        
            } 
            else if(Input.GetKeyDown(KeyCode.S))
            {
                body.velocity = new Vector2(body.velocity.x, -1f * runSpeed);
                
            } else if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.W))
            {
                body.velocity = new Vector2(body.velocity.x, 0f * runSpeed);
            }
            // flagAtack allows one attack per press of Q and is restored only when Q is released.
            if(Input.GetKeyDown(KeyCode.Q) && flagAtack)
            {
                Atack();
                flagAtack = false;
                animator.SetBool("Attack", true);
            }else if(Input.GetKeyUp(KeyCode.Q)){
                flagAtack = true;
                animator.SetBool("Attack", false);
            }
        } else{
            animator.SetBool("live", false);
            body.velocity = new Vector2(0f,0f);
            
        }
    }

    private void Atack(){
         if (Vector2.Distance(MovePlayer2.getPosition(), transform.position) <= alcance){
            MovePlayer2.damage(dam);
            animator.SetBool("Attack", true);
            
        }
    }

    /// <summary>
    /// With dan 10 and live 100, live becomes 90 and Bar1 narrows by 6 while shifting right by 3.
    /// Live can go below zero, as 5 - 10 = -5, and the next call then sets it to 0 instead of
    /// subtracting.
    /// </summary>
    public static void damage(int dan){
        if (live > 0){
            live = live - dan;
            Bar1.UpdateBar(dan*0.6f);
        }else if(live < 0){
            live = 0;
        }
    }

    public static Vector2 getPosition(){
        return position;
    }
}
