using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelGame : MonoBehaviour {

    public GameObject panelDenemeGameobject;
    public GameObject panelCustomizeGameObject;
    private PanelCustomize panelCustomize;


    public GameObject scripts ; 
    private MainControls mainControls ;             //main Control  Script object

    public Text textCountCorrect;                   //info text


    public GameObject loadingContinueGameObecjt;    //Video Watching imaga
                                                    
    public Text textGold;                           //gold Info Text
    public Image gold;                              //gold material

    public int goldNewGame;                         //gold earned in this game
    /// <summary>
    /// Guards the continue offer so it is shown at most once per game; reset in newGameSetting.
    /// </summary>
    private bool isContinueVideo;

	// Use this for initialization
	void Start () {
        firstSetting();

    }


    // Update is called once per frame
    void Update() {

        float rotSpeed = 1;
        // Rotation grows with Time.time, so the skybox turns one degree per second from scene
        // start.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * rotSpeed);

        if (Input.GetKeyDown(KeyCode.Q)){
            loadingContinueStart();
        }
    }


    //First Settins of this Panel
    public void firstSetting(){

        panelCustomize = panelCustomizeGameObject.GetComponent<PanelCustomize>();
        mainControls = scripts.GetComponent<MainControls>();
    


        loadingContinueGameObecjt.SetActive(false);

    }

    //New Game Setting
    public void newGameSetting(){


        isContinueVideo = false;

        //total Gold
        goldNewGame = 0;
        // Reads the colour through mainControls, so firstSetting must have run before a new game
        // starts.
        Color myColor = mainControls.panelCustomize.selectColor;

        myColor.a = 0.6f;
        textGold.text = goldNewGame.ToString();

        myColor.a = 0.7f;
        // Only the last alpha, 0.7, reaches the text and icon; the 0.6 set above is overwritten
        // before use.
        textGold.color = myColor;
        gold.color = myColor;


        //Count of Correcting
        textCountCorrect.text = "0";

    }


    //buttonclick
    public void buttonClick(int index){

        // Re-fetched on every click, so scrolling works even if firstSetting has not yet run.
        mainControls = scripts.GetComponent<MainControls>();


        if(index == 0)                                      //left scroll
        {
           mainControls.leftRightScroll(true);
        }

        if(index == 1)                                      //rigth scroll
        {
            mainControls.leftRightScroll(false);
        }

    }

    //Returns to the main panel
    public void gameoverAndNewGame(){
        mainControls.panelMainGameObject.SetActive(true);
        this.gameObject.SetActive(false);
        panelCustomizeGameObject.SetActive(false);
    }

    //Shows the continue offer once, afterwards ends the game
    public void loadingContinueStart(){

        // The first death starts the countdown offer; any later death ends the game at once.
        if(!isContinueVideo){
            StartCoroutine(enumeratorContinueLoading());
            isContinueVideo = true;
        }
        else{
            // true means the game ends.
            mainControls.panelGame_GameEnd_or_Continue(true);
        }
        

    }


    //Continue panel countdown, ends the game when time runs out
    private IEnumerator enumeratorContinueLoading(){

        float runningTime = 0;
        float totalRunningTime = 5f;
        // The panel takes the player's selected colour so the offer matches the chosen theme.
        Color cl = panelCustomize.selectColor;
        cl.a = 0;

        Image center = loadingContinueGameObecjt.transform.Find("center").GetComponent<Image>();
        Image front = loadingContinueGameObecjt.transform.Find("front").GetComponent<Image>();
        Image video = loadingContinueGameObecjt.transform.Find("video").GetComponent<Image>();
        GameObject text = loadingContinueGameObecjt.transform.Find("text").gameObject;
        text.SetActive(false);

        cl.a = 1;
        front.color = cl;
        video.color = cl;
        
        loadingContinueGameObecjt.SetActive(true);

        cl.a = 0;
        float fill = 0;
        while(runningTime < totalRunningTime){
            runningTime += Time.deltaTime;
            // Fill grows from 0 to 1 over five seconds: after 2.5 s the ring is half full.
            fill = runningTime / totalRunningTime;

            front.fillAmount = fill;

            // The text appears only after two seconds, once the countdown has run for a while.
            if(runningTime > 2 && !text.activeSelf){
                text.SetActive(true);
            }

            yield return 0;
        }
        // Letting the timer run out counts as declining, so the game ends.
        butonLoadingContinue_Video_or_End(true);
    }

    //Buttons of Continue Panel. "Video off" or "Continue the game"
    public void butonLoadingContinue_Video_or_End(bool isEnd){
        // Stops the countdown so a button press cannot be followed by a second end call from the
        // timer.
        StopAllCoroutines();

        mainControls.panelGame_GameEnd_or_Continue(isEnd);

        loadingContinueGameObecjt.SetActive(false);
    }




    /// <summary>
    /// Gerekli boşluğu bulduğumuzda oyun sayımı başlar
    /// </summary>
    public void setScoreincrease(int newCount){
        textCountCorrect.text = newCount.ToString();
    }


    /// <summary>
    /// Oyunda kazanılan gold sayısını artırır
    /// </summary>
    public void setGoldincrease(int newGold){    

        // Counts one gold per call; the argument is not used, so each pickup adds exactly one.
        goldNewGame++;
        textGold.text = goldNewGame.ToString();
    }


    /// <summary>
    /// Oyunu durdutur , ya da devam ettirir
    /// </summary>
    public void buttonPause()
    {
        // Toggles movement only; timers and coroutines keep running while paused.
        mainControls.gamerControl.isRun = !mainControls.gamerControl.isRun;
    }

}
