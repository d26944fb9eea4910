/*
 * Shows a day, hour, minute and second countdown in a TextMesh. It counts from the first-open time
 * saved by Butterfly until FacebookController.hoursToUnlockFBShare hours have passed, then asks
 * the dialog to show the share page.
 */
using UnityEngine;
using System;

public class CountDownTime : MonoBehaviour {

	private string key = Butterfly.KEY_FIRST_OPEN_TIME;

    private long startTime;
    private TextMesh time;
    /// <summary>
    /// A tick is 100 ns, so 36000000000 ticks is one hour, and this gives the unlock wait in ticks.
    /// </summary>
    private long duration { get { return (long)FacebookController.hoursToUnlockFBShare * (long)36000000000L; } }


    public MainDialog dialog;

    // Use this for initialization
    void Start()
    {
        time = GetComponent<TextMesh>();

        string savedTime = PlayerPrefs.GetString(key);

        // With no saved first-open time, the countdown starts from now.
        if (savedTime == string.Empty)
        {
            startTime = System.DateTime.UtcNow.Ticks;
        }
        else{
            startTime = long.Parse(savedTime);
        }
    }

    // Update is called once per frame
    void Update()
    {

        long d = ((duration) - ((System.DateTime.UtcNow.Ticks - startTime)));

        // Clamped at zero so that an elapsed wait shows 0d 0h 0m 0s instead of negative parts.
        if (d < 0)
        {
            d = 0;
        }

        TimeSpan t = new TimeSpan(d);

        time.text = t.Days + "d " + t.Hours + "h " + t.Minutes + "m " + t.Seconds + "s";

        if (d == 0)
        {
            dialog.ShowFBShare();
        }
    }
}
