/*
 * Runs a round. StartGame resets the score, starts the music and the level, and revives the panda.
 * Die stops the level, shows the menu and the result, and shows an interstitial. While a round is
 * live, Update turns input into left or right attacks: taps choose by screen half, and swipes
 * choose by horizontal direction. Each attack plays a random animation trigger and passes to
 * Enemies, and test switches touch input to the mouse.
 */
using UnityEngine;

public class GameController : CommonGameController {

	public static GameObject thePanda;

	public Menu menu;
	public float distance;
	public Animator panda;
	public Enemies enemies;
	public Level level;

	public string[] standSwipeLeft;

	public string[] standSwipeRight;

	public float restTime;

	public Score score;

	public bool swipeControl;

	public bool alive = true;
		
	/// <summary>
	/// Starts true, so Update ignores input until StartGame runs.
	/// </summary>
	public bool gameOver = true;

	public bool test;

	public AudioSource audioBackground;

	public AudioSource audioDie;

	private bool last;

	private Vector3 lastTouch = Vector3.zero;

	private bool swiped = true;

	private float lastAttack = 0;

	private bool lastMouse = false;

	public override void ClearBeforeStartGame()
	{
		enemies.ClearGame();
		
		if(!alive)
		{
			panda.SetTrigger("live");
			alive = true;
		}
	}

	public override void StartGame()
	{
		GAController.ga.LogScreen(LevelGroup.levelName);

		audioBackground.Play();
		score.ResetScore();
		gameOver = false;
		
		level.StartGame();
		
		if(!alive)
		{
			panda.SetTrigger("live");
			alive = true;
		}
	}
	
	public void Die(){
		// Calls after the round has ended do nothing, so the death effects play only once.
		if( gameOver )
		{
			return;
		}

		audioBackground.Stop();
		audioDie.Play();
		
		alive = false;
		gameOver = true;
		
		panda.SetTrigger("die");
		
		level.StopGame();
		
		menu.Show();
		
		score.ShowResult();

		AppodealController.ShowInterstitial();
	}

	private void AttackLeft()
	{
		lastAttack = Time.time;
		int index = Random.Range(0, standSwipeLeft.Length);
		panda.SetTrigger(standSwipeLeft[index]);
		enemies.AttackLeft();		
	}

	private void AttackRight()
	{
		lastAttack = Time.time;
		int index = Random.Range(0, standSwipeRight.Length);
		panda.SetTrigger(standSwipeRight[index]);
		enemies.AttackRight();			
	}
	
	// Update is called once per frame
	void Update () {

		if( gameOver )
		{
			return;
		}

		if(!swipeControl)
		{
			HandleTouch(test);
		}
		else{
			HandleSwipe(test);
		}
	}

	private void HandleTouch( bool test ){
		if( !test )
		{
			// restTime is a cooldown: a tap within restTime of the last attack is dropped.
			if( Time.time - lastAttack > restTime && Input.touchCount > 0)
			{
				
				if( Input.GetTouch(0).phase == TouchPhase.Began )
				{
					Touch t = Input.GetTouch(0);
					Vector3 mousePos = Camera.main.ScreenToViewportPoint(t.position);
					// Taps right of the screen centre attack right, and a tap exactly at 0.5
					// attacks left.
					if(mousePos.x > 0.5f)
					{
						AttackRight();
					}
					else{
						AttackLeft();
					}
				}
			}
		}
		else{
			
			bool now = Input.GetMouseButton(0);
			
			// now && !last catches only the frame the button goes down, so holding it does not
			// repeat attacks.
			if( Time.time - lastAttack > restTime && now &&  !last)
			{
				Vector3 mousePos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
				if(mousePos.x > 0.5f)
				{
					AttackRight();
				}
				else{
					AttackLeft();
				}
			}
			
			last = Input.GetMouseButton(0);
		}
	}

	private void HandleSwipe(bool test ){
		if(!test)
		{
			if( Input.touchCount > 0)
			{
				Touch t = Input.GetTouch(0);
				if( t.phase == TouchPhase.Began )
				{
					lastTouch = Camera.main.ScreenToViewportPoint(t.position);
					swiped = false;
				}
				else if( !swiped && t.phase != TouchPhase.Began )
				{
					Vector3 pos = Camera.main.ScreenToViewportPoint(t.position);
					// A swipe fires once the finger moves more than 0.02 of the screen width from
					// where it landed. swiped then blocks further attacks until the next touch
					// begins, and swipes do not check restTime.
					if(Mathf.Abs(pos.x - lastTouch.x) > 0.02f){
						if(pos.x > lastTouch.x)
						{
							AttackRight();
						}
						else{
							AttackLeft();
						}
						
						swiped = true;
					}
				}
			}
		}
		else{
			if( Input.GetMouseButton(0) )
			{
				if( !lastMouse )
				{
					lastTouch = Camera.main.ScreenToViewportPoint(Input.mousePosition);
					swiped = false;
				}
				else if( !swiped && lastMouse )
				{
					Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
					
					if(Mathf.Abs(pos.x - lastTouch.x) > 0.02f){
						if(pos.x > lastTouch.x)
						{
							AttackRight();
						}
						else{
							AttackLeft();
						}
						
						swiped = true;
					}
				}
			}
			
			lastMouse = Input.GetMouseButton(0);
		}
	}
}
