/*
 * Drives the player character as it climbs at a constant speed. StartGame sets it moving, and
 * Scene3Enemies calls MoveToX, Kill and Die in response to swipes and enemy distances. Update then
 * plays out the resulting time-based tweens. Two tweens can run: a lateral column change and a
 * lunge at a punched enemy, each idle while its start time is -1. A coin adds a point and a bomb
 * ends the run. Both kinds of death store the score in PlayerPrefs under "Reload" and reload the
 * scene, and Start reads it back once.
 */
using System.Collections;
using UnityEngine;
public class PandaUp : MonoBehaviour
{
    public Scene3Enemies enemies;
    private Rigidbody2D body;
    private Animator anim;
    public float speed;
    public int xIndex;
    /// <summary>
    /// Start time of the lateral tween, or -1 when idle; durations are in seconds.
    /// </summary>
    float fromTimeX = -1, durationX = 0.2f;
    float fromTimeP = -1, durationP = 0.15f;
    float fromX, toX;
    Vector3 fromPos, toPos;
    public bool alive = false;
    public FollowCam cam;
    public Scene3Score score;
    public GameObject guide;
    int delta;
    /// <summary>
    /// Indexed by delta + 1, so delta -1, 0 and 1 select the left kick, the forward punch and the
    /// right kick triggers.
    /// </summary>
    string[] DELTA_TO_TRIGGER = new string[]{"kick left", "punch forward", "kick right"};
    
    // Use this for initialization
    void Start ()
    {
        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // The key is cleared right after reading, so a carried score is applied on one load only;
        // a positive value also hides the guide.
        int reload = PlayerPrefs.GetInt("Reload");
        PlayerPrefs.SetInt("Reload", 0);
        if (reload > 0)
        {
            score.Increase(reload);
                      
            GAController.ga.LogEvent("Score", Scene3LevelGroup.levelName, reload.ToString(), 0);
            guide.SetActive(false);
        }
    }

    public AudioSource audioBackground;
    public AudioSource audioExplosion;
    public void StartGame()
    {
        alive = true;
        score.Reset();
        body.velocity = new Vector2(0, speed);
        anim.SetTrigger("start");
    }
	
    public void Kill(Vector3 pos, int delta)
    {
        if (!alive) return;
        // An unfinished lateral move gets start time 0, so the next Update sees progress far above
        // 1, places x at toX and ends it, leaving the lunge in control.
        if (fromTimeX != -1) fromTimeX = 0;
        anim.SetTrigger(DELTA_TO_TRIGGER[delta + 1]);
        fromTimeP = Time.time;
        fromPos = transform.position;
        toPos = pos;
        cam.Shake();
    }

    public void Die()
    {
        audioBackground.Stop();
        cam.enable = false;
        alive = false;
        StartCoroutine("DelayedDie");
        cam.Shake();
        AppodealController.ShowInterstitial();
    }

    IEnumerator DelayedDie()
    {
        yield return new WaitForSeconds(0.05f);
        // After a short pause the body falls at 30 units per second; half a second later the score
        // is saved and the scene reloaded.
        body.velocity = new Vector2(0, -30f);
        yield return new WaitForSeconds(0.5f);
        PlayerPrefs.SetInt("Reload", score.score);
        Application.LoadLevel("Scene 3");
    }

	// Update is called once per frame
	void Update ()
    {
	    if (!alive) return;
        if (fromTimeX != -1) {
            Vector3 pos = transform.position;
            // SmoothStep clamps progress to 0..1; with durationX 0.2, 0.1 s in gives 0.5, about
            // halfway between fromX and toX.
            pos.x = Mathf.SmoothStep(fromX, toX, (Time.time - fromTimeX) / durationX);
            transform.position = pos;
            // Velocity is reset to the climbing speed on every frame of a lateral move.
            body.velocity = new Vector2(0, speed);
            if ((Time.time - fromTimeX) / durationX > 1)  fromTimeX = -1;
        }
        if (fromTimeP != -1) {
            Vector3 pos = transform.position;
            // The lunge overrides both coordinates each frame and restores the climbing velocity
            // only once it has finished.
            pos.x = Mathf.SmoothStep(fromPos.x, toPos.x, (Time.time - fromTimeP) / durationP);
            pos.y = Mathf.SmoothStep(fromPos.y, toPos.y, (Time.time - fromTimeP) / durationP);
            transform.position = pos;
            if ((Time.time - fromTimeP) / durationP > 1) {
                fromTimeP = -1;
                body.velocity = new Vector2(0, speed);
            }
        }
	}

    public void MoveToX(float x)
    {
        // A new column request is ignored while a lateral move is still running.
        if (!alive || fromTimeX != -1) return;
        fromTimeX = Time.time;
        fromX = transform.position.x;
        toX = x;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "coin")
        {
            col.GetComponent<Scene3Coin>().Collect();
            score.Increase(1);
        }
        if (col.gameObject.tag == "bomb")
        {
            audioExplosion.Play();
            audioBackground.Stop();
            col.GetComponent<Animator>().SetTrigger("explode");
            StartCoroutine("Bombed");
        }
    }

    IEnumerator Bombed()
    {
        AppodealController.ShowInterstitial();
        cam.Shake();
        cam.enable = false;
        alive = false;
        yield return new WaitForSeconds(0.1f);
        Vector3 pos = transform.position;
        // The body is dropped 10 units and stopped, and a second later the score is saved and the
        // scene reloads.
        pos.y -= 10;
        transform.position = pos;
        body.velocity = Vector2.zero;
        yield return new WaitForSeconds(1.0f);
        PlayerPrefs.SetInt("Reload", score.score);
        Application.LoadLevel("Scene 3");
    }
}
