/*
 * Drives the player character every frame. It plays or stops its audio from the stored music
 * setting and turns away from buildings tagged LeftBuilding or RightBuilding that a forward ray
 * hits. It adds steering from touches on the HUD arrow buttons, then moves a CharacterController
 * forward with its own gravity-pulled vertical motion. Start must run before Update, because
 * Update uses the joystick and controller that Start caches. Game state is shared through
 * Constants.isGameOver and isGamePaused, and BullCollisionScript raises speedincrement at
 * checkpoints.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]

public class Bear : MonoBehaviour
{
 
    public GameObject moveJoystickObject;
    JoyStick moveJoystick;


    public GameObject BearObject;

  
    float finalSpeed = 0f;
    /// <summary>
    /// Halved into finalSpeed each frame, so the default 5 gives 2.5 units per second before
    /// speedincrement is added.
    /// </summary>
    public float speed = 5f; //5f
    public float jumpSpeed = 0f;
    private bool canJump = true;

    private int enemyLayer, obstaclelayer;

    private GameObject[] List_of_Animals;

    private GameObject[] List_of_rabbit;
    private GameObject[] List_of_goats;


    CharacterController character;

    Vector3 moveDirection = Vector3.zero;
    Vector3 velocity = Vector3.zero;
    int hitCount = 0;
    private DialogButton jumpButton;
    public bool run;
    
    private bool notify; 
    
    public Camera hudcamera;
  
    bool show;

    float distance=0f;
    float steer=0f;
    public bool anim = false;
    /// <summary>
    /// Added to forward speed only when the joystick is not pulled back; each checkpoint trigger
    /// adds 3.
    /// </summary>
    public float speedincrement = 0;

    RaycastHit hit;


    void Start()
    {
        // moveJoystickObject must carry a JoyStick component, since Update reads moveJoystick
        // every frame.
        moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
        character = GetComponent<CharacterController>();
        // Clearing the shared flag lets forward movement resume after an earlier game over.
        Constants.isGameOver = false;
    }

    public void JumbButton_OnClick(GameObject sender)
    {
    }

    void Update()
    {
        // Checked every frame so a settings change takes effect at once; any value other than 1,
        // including a missing key, stops playback.
        if (PlayerPrefs.GetInt("MusicValue") == 1)
        {
            if (!audio.isPlaying)
                audio.Play();
        }
        else
        {
            audio.Stop();
        }

        Collider[] enemies = Physics.OverlapSphere(BearObject.transform.position, 4, enemyLayer);
        Collider[] obstacles = Physics.OverlapSphere(BearObject.transform.position, 25, obstaclelayer);
       
        BearObject.animation["BullRunning"].speed = 5f;

        Vector2 pos = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x),Mathf.Abs(moveJoystick.GetPosition().y));
   
        // can only steer while screen is touched.
        if (Input.touchCount == 0) steer = 0f;

        //Raycast to find a wall
        
        RaycastHit hit;
        // The wall probe starts 5 units above the pivot and reaches 30 units along the current
        // facing.
        Vector3 pos_bull = new Vector3(this.transform.position.x, this.transform.position.y + 5, this.transform.position.z);

        if(Physics.Raycast(pos_bull, this.transform.forward, out hit, 30))
        {
            Debug.DrawRay(pos_bull, this.transform.forward * 30);
            if (hit.collider.transform.tag == "LeftBuilding")
            {
                // With no finger down, steer was just zeroed, so this turns at 15 degrees per
                // second; while touching, steer carries over and grows by 15 each frame the wall
                // stays in view.
                steer += 15f; //15 works
            }
            else if (hit.collider.transform.tag == "RightBuilding")
            {
                steer += -15f;
            }
            else
            {
                // Any other tag cancels steering for this frame, including steer carried over from
                // touch input.
                steer = 0;
            }
            Debug.Log("Steer " + steer + "   " + hit.collider.transform.tag);
            // Scaled by deltaTime, so steer is in degrees per second.
            transform.Rotate(0, steer * Time.deltaTime, 0);
            print("There is something in front of the object!");
        }
        //End of raycast
         // Use the 2 front buttons to steer
        if (Input.touchCount > 0)
        {
            // Every touch is tested, so two fingers on the same button add 10 to steer in one
            // frame.
            for (int i = 0; i < Input.touchCount; i++)
            {
                RaycastHit hit2;
                //checks ray on front of the steering buttons  Right
                Ray ray = this.hudcamera.ScreenPointToRay(Input.GetTouch(i).position);

                // The ray comes from hudcamera, so the buttons must be colliders in that camera's
                // view, tagged rightbutton or leftbutton.
                if (Physics.Raycast(ray, out hit2))
                {
                    if (hit2.collider.tag == "rightbutton")
                    {

                        if (!(Constants.isGameOver) && !(Constants.isGamePaused))
                        {
                            steer += 5f;
                            // Each matching touch rotates at once with the running steer, so the
                            // transform can turn more than once per frame.
                            transform.Rotate(0, steer * Time.deltaTime, 0);
                            Debug.Log("rotation value " + transform.eulerAngles.y);
                        }

                    }

                    if (hit2.collider.tag == "leftbutton")
                    {

                        if (!(Constants.isGameOver) && !(Constants.isGamePaused))
                        {
                            steer -= 5f;
                            transform.Rotate(0, steer * Time.deltaTime, 0);
                            Debug.Log("rotation value " + transform.eulerAngles.y);

                        }

                    }
                }

            }
        }
		

        // Recomputed each frame, so changes to speed apply immediately.
        finalSpeed = (speed * 0.5f);

        //Gradually increase speed from half speed

        if (Time.timeScale < 1)
        {
            // Raises a slowed timeScale by 0.03 per frame: from 0.5 it takes 17 frames (0.5 + 17 ×
            // 0.03 = 1.01, clamped to 1).
            Time.timeScale += .03f;
            if (Time.timeScale > 1)
            {
                Time.timeScale = 1;
            }
        }


        // A pulled-back joystick reverses at finalSpeed even during game over or pause; forward
        // motion needs both flags clear.
        Vector3 forward = transform.TransformDirection(Vector3.forward);

        //Moves bull in forward Direction
        if (moveJoystick.GetPosition().y < 0)
            character.SimpleMove(forward * -finalSpeed);
        else if (!(Constants.isGameOver) && !(Constants.isGamePaused))
            character.SimpleMove(forward * (finalSpeed + speedincrement));
        // Grounding clears the fall speed gathered so far, so gravity does not keep building up
        // while standing.
        if (character.isGrounded) moveDirection.y = 0;
        if(Input.GetButtonDown("Jump")) {
            // jumpSpeed defaults to 0, so a jump has no effect until that value is raised.
            moveDirection.y = jumpSpeed;
        }
        // Gravity of 13 units per second squared pulls moveDirection.y down; the ground stops it.
        moveDirection.y-=13f*Time.deltaTime;      
        // A second move each frame applies only the vertical component, which is scaled by
        // deltaTime.
        character.Move(moveDirection * Time.deltaTime);
    }
    
    /// <summary>
    /// Casts down, then forward, 2.5 units from 0.45 above the pivot and keeps the result in the
    /// hit field. A downward hit with any tag plays BullRunning and returns true. A forward hit
    /// plays jumpAttack and returns true; otherwise it returns false.
    /// </summary>
    public bool CheckRaycasting()
    {
        
        Vector3 p1 = new Vector3(this.transform.position.x, this.transform.position.y + 0.45f, this.transform.position.z);
        if (Physics.Raycast(p1, transform.TransformDirection(Vector3.down), out hit, 2.5f))
        {
            BearObject.animation.CrossFade("BullRunning");
            if (hit.transform.tag == "water")
            {
                return true;
            }
            else
                return true;
        }
        
        if (Physics.Raycast(p1, transform.TransformDirection(Vector3.forward), out hit,2.5f))
        {
            BearObject.animation.CrossFade("jumpAttack");
            Debug.Log("Hit Tag " + hit.transform.tag);
            return true;
        }
        return false;
    }
    public void mover()
    {
        
    }

}
