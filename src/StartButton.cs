/*
 * On press, hides and disables the return button and clears the game, then after 1.5 seconds hides
 * the menu, starts play and hides the guide.
 */
using UnityEngine;
using System.Collections;

public class StartButton : ButtonEffect {

    public CommonGameController game;
    public Menu menu;
    public Animator returnButton;
    public GameObject guide;

    public override void Active()
    {
        returnButton.SetTrigger("disappear");
        returnButton.GetComponent<ButtonEffect>().enable = false;
        StartCoroutine("StartGame");
    }

    void OnEnable()
    {
        // Resetting touched and re-enabling the return button lets the menu work again each time
        // it is shown.
        touched = false;
        returnButton.GetComponent<ButtonEffect>().enable = true;
    }

    IEnumerator StartGame()
    {
        game.ClearBeforeStartGame();
        yield return new WaitForSeconds(1.5F);
        menu.Hide();
        game.StartGame();
        guide.SetActive(false);
    }
}
