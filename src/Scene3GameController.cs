/*
 * Turns a horizontal swipe into one lateral move of the panda, reading touches on devices or the
 * mouse when test is set. When the game starts it plays the background music and starts the panda.
 */
using UnityEngine;

public class Scene3GameController : CommonGameController    
{
    public Scene3Enemies enemies;
    private bool lastMouse = false;
    private Vector3 lastTouch = Vector3.zero;
    /// <summary>
    /// Set once the current touch or press has produced its move, so one gesture moves the panda at
    /// most once.
    /// </summary>
    private bool swiped = true;
    public bool test = false;
    public AudioSource audioBackground;
    public override void StartGame()
    {
        
        audioBackground.Play();
        enemies.panda.StartGame();        
    }

    void MoveLeft()
    {
        enemies.MoveLeft();
    }

    void MoveRight()
    {
        enemies.MoveRight();
    }

    // Update is called once per frame
    void Update()
    {
        HandleSwipe(test);
    }

    void HandleSwipe(bool test)
    {
        if (!test) 
        {
            if (Input.touchCount > 0) 
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began) 
                {
                    // Positions are kept in viewport coordinates, where 0 to 1 spans the screen,
                    // so the swipe threshold does not depend on resolution.
                    lastTouch = Camera.main.ScreenToViewportPoint(touch.position);
                    swiped = false;
                } 
                else if (!swiped && touch.phase != TouchPhase.Began) 
                {
                    Vector3 actualTouch = Camera.main.ScreenToViewportPoint(touch.position);
                    // A drift of more than 2% of screen width counts as a swipe: a touch starting
                    // at x 0.50 and reaching 0.53 gives 0.03 and a right move.
                    if (Mathf.Abs(actualTouch.x - lastTouch.x) > 0.02f) 
                    {
                        if (actualTouch.x > lastTouch.x) MoveRight();
                        else MoveLeft();
                        swiped = true;
                    }
                }
            }
        } 
        else 
        {
            if (Input.GetMouseButton(0)) 
            {
                // The mouse has no touch phases, so a new press is the button being down now but
                // not in the previous frame, which lastMouse records.
                if (!lastMouse) 
                {
                    lastTouch = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                    swiped = false;
                } 
                else if (!swiped && lastMouse)
                {
                    Vector3 actualTouch = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                    if (Mathf.Abs(actualTouch.x - lastTouch.x) > 0.02f)
                    {
                        if (actualTouch.x > lastTouch.x) MoveRight();
                        else MoveLeft();
                        swiped = true;
                    }
                }
            }
            lastMouse = Input.GetMouseButton(0);
        }
    }
}
