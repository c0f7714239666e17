using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class StartScreen : MonoBehaviour {

    [SerializeField]
    private GameObject continueButton;

    [SerializeField]
    private GameObject startMenuScreen;

    public MiscVariables miscVariables;

    public float timeToCountDown = 10.0F;

    void Start()
    {
        CheckSceneState();
    }

    void Update()
    {
        CountDownTime();
    }

    //function that checks if the player has already been here before
    void CheckSceneState()
    {
        //setting the layout of the button to off screen
        //using DG.tweening to move it onto the screen
        continueButton.GetComponent<RectTransform>().DOLocalMoveX(continueButton.GetComponent<RectTransform>().localPosition.x, 0, false);

        //check to see if the game object exists if not populate game object to check misc variables
        if (miscVariables == null)
        {
            // Assumes an object tagged AppManager exists, because FindGameObjectWithTag would
            // return null.
            if (GameObject.FindGameObjectWithTag("AppManager").GetComponent<MiscVariables>())
            {
                miscVariables = GameObject.FindGameObjectWithTag("AppManager").GetComponent<MiscVariables>();
            }
        }
        //check if they have already been on this page before
        //if so go to the second screen instead and destroy this instance of the start screen
        if (miscVariables.secondTimeOnStartMenu)
        {
            startMenuScreen.SetActive(true);

            // On later visits the intro screen is skipped and removed straight away.
            Destroy(this.gameObject);
        }
        //sets the start menu variable to be off
        else
        {
            startMenuScreen.SetActive(false);
        }
    }

    //counts down before going to main menu
    void CountDownTime()
    {
        timeToCountDown -= Time.deltaTime;
        if (timeToCountDown <= 0.0F)
        {
            // Reaching the end destroys this object, so the countdown only fires once.
            CloseWindow();
            
        }
    }

    //open the second cover screen
    //destroys this instance of the start screen
    public void CloseWindow()
    {
        startMenuScreen.SetActive(true);

        // Set before destroying so later visits go straight to the start menu.
        miscVariables.secondTimeOnStartMenu = true;
        Destroy(this.gameObject);
    }
}
