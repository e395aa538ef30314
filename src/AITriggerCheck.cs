/*
 * Steers a computer-controlled runner using probe objects, each set up as the front, right or left
 * probe. Every frame a probe casts a ray straight down and records whether ground lies below it.
 * Touching an obstacle-tagged collider clears that probe's matching Fine flag, and for the front
 * probe it also calls Roll or Jump on the AIPlayerController two levels up. When the front probe
 * finds no ground, CheckAll reads both side probes and chooses a jump or a turn. The canPerform
 * flag blocks further actions until an Invoke restores it 0.2 seconds later.
 */
using UnityEngine;
public class AITriggerCheck : MonoBehaviour
{
    private bool isTouching;
    /// <summary>
    /// The front probe reads the AITriggerCheck on these two objects in CheckAll, so each must
    /// carry that component.
    /// </summary>
    public GameObject leftTrigger, rightTrigger;
    /// <summary>
    /// If more than one of these is set, only the first matching branch acts, and the order
    /// differs: front, right, left in OnTriggerEnter but left, right, front in Update.
    /// </summary>
    public bool isFront, isRight, isLeft;
    private RaycastHit hit;
    /// <summary>
    /// Each side probe writes its own flag from its raycast, while the front probe writes all three
    /// in CheckAll.
    /// </summary>
    public bool canMoveRight, canMoveLeft, canMoveForward;
   /// <summary>
   /// Obstacle contact sets these false and contact with any other collider sets them true again;
   /// leaving a trigger never resets them.
   /// </summary>
   public bool isRightTriggerFine = true, isForwardTriggerFine = true, isLeftTriggerFine = true;

    /// <summary>
    /// Set false after each action and back to true by dalayTOPerform, so at most one action fires
    /// per 0.2 seconds.
    /// </summary>
    private bool canPerform = true;
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (isFront)
        {
            if (col.tag == "SlideObstacle")
            {
                // The probe must sit exactly two levels below the object that holds
                // AIPlayerController.
                transform.parent.parent.GetComponent<AIPlayerController>().Roll();
                isForwardTriggerFine = false;
                print("pls scroll");

            }
            else
                if (col.tag == "Obstacle")
                {
                    transform.parent.parent.GetComponent<AIPlayerController>().Jump();
                    print("pls jump obstacle in front");
                    isForwardTriggerFine = false;

                }
                else
                {
                    isForwardTriggerFine = true;
                }
        }
        else
            if (isRight)
            {
                if (col.tag == "SlideObstacle")
                {
                    print("isRight pls scroll");
                    isRightTriggerFine = false;

                }
                else
                    if (col.tag == "Obstacle")
                    {
                        isRightTriggerFine = false;
                        // This is the side probe's own canMoveForward, which only the front
                        // probe's Update and CheckAll write, so here it keeps its inspector value.
                        if (canMoveForward)
                        return;

                        if (canMoveLeft)
                            print("isRight pls jump obstacle in front");

                    }
                    else
                    {
                        isRightTriggerFine = true;
                    }
            }
            else
                if (isLeft)
                {
                    if (col.tag == "SlideObstacle")
                    {
                        isLeftTriggerFine = false;
                        print("IsLeft pls scroll ");


                    }
                    else
                        if (col.tag == "Obstacle")
                        {
                           isLeftTriggerFine = false;
                            if (canMoveForward)
                                return;
                            if (canMoveRight)
                                print("IsLeft pls jump obstacle in front");

                        }
                        else
                        {
                            isLeftTriggerFine = true;
                        }
                }
    }

    void OnTriggerExit(Collider col)
    {

        
            if (!isTouching)
            {
            }

        }
    
    // Update is called once per frame
    void Update()
    {
        // No probing happens while the static AIPlayerController.mee tests false.
        if (!AIPlayerController.mee)
            return;
        if (isLeft)
        {
            // Casts up to 20 units straight down; only a hit tagged Ground counts as an open lane,
            // and a miss or any other tag closes it.
            if (Physics.Raycast(transform.position, -transform.up, out hit, 20))
            {
                // The ray is drawn one unit long and only in the Scene view; it has no effect on
                // the decision.
                Debug.DrawRay(transform.position, -transform.up, Color.red);
                if (hit.collider.tag == "Ground")
                {
                    canMoveLeft = true;

                }
                else                
                    canMoveLeft = false;
                
            }
            else
                canMoveLeft = false;

        }
        else if (isRight)
        {
            if (Physics.Raycast(transform.position, -transform.up, out hit, 20))
            {
                Debug.DrawRay(transform.position, -transform.up, Color.red);
                if (hit.collider.tag == "Ground")
                {
                    canMoveRight = true;

                }
                else                
                    canMoveRight = false;
                
            }
            else                
                canMoveRight = false;
            

        }
        else if (isFront)
        {
            // While the front probe has no ground, CheckAll runs every frame, and canPerform keeps
            // repeats at least 0.2 seconds apart.
            if (Physics.Raycast(transform.position, -transform.up, out hit, 20))
            {
                Debug.DrawRay(transform.position, -transform.up, Color.red);
                if (hit.collider.tag == "Ground")
                {
                    
                    canMoveForward = true;

                }
                else               
                    CheckAll();               
                                              
                
            }
            else                
                CheckAll();
            
        }

    }
    /// <summary>
    /// Checks run in this order: no ground on either side means jump, a usable right side means
    /// turn, and a usable left side means turn left.
    /// </summary>
    void CheckAll()
    {
        canMoveForward = false;
        canMoveRight = rightTrigger.GetComponent<AITriggerCheck>().canMoveRight;
        canMoveLeft = leftTrigger.GetComponent<AITriggerCheck>().canMoveLeft;
            
            // For example, if neither side's raycast hit Ground, the runner jumps instead of
            // turning.
            if (rightTrigger.GetComponent<AITriggerCheck>().canMoveRight == false &&
            leftTrigger.GetComponent<AITriggerCheck>().canMoveLeft == false && canPerform)
        {
          transform.parent.parent.GetComponent<AIPlayerController>().Jump();
            // The reset is scheduled only while canPerform is still true, so each action queues
            // exactly one reset.
            if (canPerform)
                Invoke("dalayTOPerform", 0.2f);
            canPerform = false;
            return;
        }

        if (rightTrigger.GetComponent<AITriggerCheck>().canMoveRight == true 
            && rightTrigger.GetComponent<AITriggerCheck>().isRightTriggerFine && canPerform)
        {                        
            if (leftTrigger.GetComponent<AITriggerCheck>().canMoveLeft)                
            {                  
                // The integer overload of Random.Range excludes its upper bound, so i is 0 or 1
                // with equal chance.
                int i = Random.Range(0, 2);
                if(i==0)
                {
                    transform.parent.parent.GetComponent<AIPlayerController>().LeftTurn();
                    if (canPerform)
                        Invoke("dalayTOPerform", 0.2f);
                    canPerform = false;
                    print("Left turn pls" + i);
                    return;
                 }

                transform.parent.parent.GetComponent<AIPlayerController>().RightTurn();
                if (canPerform)
                    Invoke("dalayTOPerform", 0.2f);
                canPerform = false;
             return;
            }
            else
                transform.parent.parent.GetComponent<AIPlayerController>().RightTurn();
                if (canPerform)
                    Invoke("dalayTOPerform", 0.2f);
                canPerform = false;
            return;
        }
        else if(leftTrigger.GetComponent<AITriggerCheck>().canMoveLeft == true &&
            leftTrigger.GetComponent<AITriggerCheck>().isLeftTriggerFine && canPerform)
        {
            transform.parent.parent.GetComponent<AIPlayerController>().LeftTurn();
            if (canPerform)
                Invoke("dalayTOPerform", 0.2f);
            canPerform = false;
            return;
        }
        else if(rightTrigger.GetComponent<AITriggerCheck>().canMoveRight ==false &&
            leftTrigger.GetComponent<AITriggerCheck>().canMoveLeft == false &&
            canMoveForward==false && canPerform)
        {
            transform.parent.parent.GetComponent<AIPlayerController>().Jump();
            if (canPerform)
                Invoke("dalayTOPerform", 0.2f);
            canPerform = false;
            return;
        }
        
          }
    /// <summary>
    /// Called by name through Invoke, so renaming this method silently stops canPerform from ever
    /// resetting.
    /// </summary>
    void dalayTOPerform()
    {
        canPerform = true;
    }
   
}
