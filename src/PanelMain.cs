/*
 * Drives the main menu: it colors its buttons and texts from panelCustomize.selectColor, switches
 * between double and triple game types, toggles sound and music, shows the best score for the
 * current type and animates gold gained. firstSetting must run before the other methods because it
 * caches mainControls and the music and sound button positions that the open and close animation
 * uses. Animations run as coroutines on this component, timed with Time.deltaTime, so
 * StopAllCoroutines in bestScoreDesign halts every one of them, including a running flash or gold
 * count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PanelMain : MonoBehaviour
{


    public GameObject scripts;

    //Referans
    public MainControls mainControls;

 
    public GameObject butonPlay;            //Oyna butonu
    public GameObject butonSetting;         //Ayarlar butonu
    public GameObject butonCustomize;       //İşlevselliği özelleştirme paneli

    public GameObject butonTrible;          //3Lü verilecek batonun butonu
    public GameObject butonDouble;          //2Lü verilecek batonun butonu

    public GameObject butonSound;           //Ses butona
    public GameObject butonMusic;           //Müzik butonu
    public Text textBest1;                  //info1  text
    public Text textBest2;                  //info2 text

    //Local Değişkenler
    private bool isSettingButtonsOpen;      //Setting butonu açılmış mı
    /// <summary>
    /// Open position, captured once in firstSetting; the opening slide ends here and the closing
    /// slide puts the hidden button back here.
    /// </summary>
    private Vector3 vecButtonMusic;         //Music butonu localPosition
    private Vector3 vecButtonSound;         //Sound butonu localPosition

    /// <summary>
    /// Index 1 is shown when the setting is on, 0 when it is off.
    /// </summary>
    public Sprite[] materialSound;          //sorce butonun ekran appearance
    public Sprite[] materialMusic;          //sorce butonun ekran appearance

    public GameObject goldChain;            //button Story Game value
    public Transform logoTexts;             
    //Buttons  Logos

    //Başlangıç 
    private bool isFirstOpening;

    void Start()
    {

        // This private flag is only ever set to true in this class, so firstOpening always shows
        // the menu buttons, best texts and gold chain and hides logoTexts.
        isFirstOpening = true;
    }


    // Update is called once per frame
    void Update()
    {

    }
    public void firstOpening(){
        butonCustomize.SetActive(isFirstOpening);
        butonSetting.SetActive(isFirstOpening);
        textBest1.gameObject.SetActive(isFirstOpening);
        textBest2.gameObject.SetActive(isFirstOpening);

        goldChain.gameObject.SetActive(isFirstOpening);
        // Resets the gold chain to unit scale, undoing any scale the gold animation left.
        goldChain.transform.localScale = new Vector2(1,1);
        // Shows the stored total at once, without the count-up animation.
        goldChain.transform.Find("text").GetComponent<Text>().text = mainControls.goldTotal.ToString();
        logoTexts.gameObject.SetActive(!isFirstOpening);

        isFirstOpening = true ;

    }

    /// <summary>
    /// İlk Ayarlar
    /// </summary>
    public void firstSetting()
    {

        // Cached here; every other method reads mainControls, so this must run first.
        mainControls = scripts.GetComponent<MainControls>();

        // Color is a struct, so changing myColor.a below leaves selectColor untouched.
        Color myColor = mainControls.panelCustomize.selectColor;

        //Ekranın ilk Ayarları

        myColor.a = 1;
        //Buttons

        butonPlay.GetComponent<Image>().color = myColor;
        butonSetting.GetComponent<Image>().color = myColor;
        butonCustomize.GetComponent<Image>().color = myColor;
        textBest2.color = myColor;
        //Buttons Setting

        butonSound.SetActive(false);
        butonMusic.SetActive(false);
        butonMusic.GetComponent<Image>().color = myColor;
        butonSound.GetComponent<Image>().color = myColor;
        // Taken while both buttons are hidden and before any slide has moved them, so they keep
        // their layout positions.
        vecButtonMusic = butonMusic.transform.localPosition;
        vecButtonSound = butonSound.transform.localPosition;

        //Buttons Situation

        isSettingButtonsOpen = false;

        //Panel Logo
        myColor.a = 0.9f;

        logoTexts.Find("text1").GetComponent<Text>().color = myColor;
        logoTexts.Find("text2").GetComponent<Text>().color = myColor;


        goldChain.transform.Find("text").GetComponent<Text>().color = myColor;
        goldChain.transform.Find("gold").GetComponent<Image>().color = myColor;


        // Sprites and game-type alphas are applied from the current MainControls state before the
        // visible set of menu items is chosen.
        buttonSound_and_Music_desing();
        butonGameDouble_Trible_desing();
        firstOpening();
    }




    //Setting Funciton



    /// <summary>
    /// Oyun bittiğinde gelinen yerden, oyunkunku ilk en iyi skoru göster
    /// </summary>
    public void bestScoreControl(EnumGameType gameType , int score , int newGold){

        // Reads the best for mainControls.gameType, 0 for double and 1 for triple; both texts are
        // shown whatever the result.
        int bestScore = mainControls.panelCustomize.gameJson.bestScoreGameType[(int)mainControls.gameType];
        
        textBest1.gameObject.SetActive(true); 
        textBest2.gameObject.SetActive(true);


        // Only a strictly higher score replaces the stored best: with best 12, a score of 15
        // stores 15 and flashes "New Best Score", while 12 shows "Best : 12" above 12.
        if(score > bestScore ){
            mainControls.panelCustomize.gameJson.bestScoreGameType[(int)mainControls.gameType] = score;
            textBest1.text = "New Best Score";
            textBest2.text = score.ToString();

            StartCoroutine(enumerator_BestScoreFlashing(textBest1,textBest2));
        }
        else{
            textBest1.text = "Best : " + bestScore.ToString();
            textBest2.text = score.ToString();
        }


        // The gold animation counts up to mainControls.goldTotal, so it runs only when something
        // was earned.
        if(newGold > 0){
            goldChain_inscrease(newGold);
        }

    }

    /// <summary>
    /// Oynama panelinin ilk girişinde çalışan fonksiyon. En iyi skor kısmı
    /// </summary>
    public void bestScoreDesign()
    {
    
        // Stops a running best-score flash, which would otherwise keep toggling textBest1 after it
        // is hidden or rewritten below.
        StopAllCoroutines();
        int bestScore = mainControls.panelCustomize.gameJson.bestScoreGameType[(int)mainControls.gameType];
        print("BESTT :" + mainControls.panelCustomize.gameJson.bestScoreGameType[(int)mainControls.gameType]);
        // A best of 0 is the starting value set by firstSettings and means no score yet, so both
        // texts are hidden and cleared.
        if ( bestScore == 0 )
        {
            textBest1.gameObject.SetActive(false);
            textBest2.gameObject.SetActive(false);
            textBest1.text = string.Empty;
            textBest2.text = string.Empty;
        }
        else
        {
            textBest1.gameObject.SetActive(true);
            textBest2.gameObject.SetActive(true);
            textBest1.text =  "Best : " + bestScore.ToString();
            textBest2.text = string.Empty;
        }

    }

    //Ses ve müzik butonun tasarımı
    private void buttonSound_and_Music_desing()
    {
        butonMusic.GetComponent<Image>().sprite = materialMusic[mainControls.isMusic ? 1 : 0];
        butonSound.GetComponent<Image>().sprite = materialSound[mainControls.isSound ? 1 : 0];
    }


    //Oyun tipine göre 2Lü ve 3Lü butonların tasarımı
    private void butonGameDouble_Trible_desing()
    {
        // The selected type's button is drawn at full alpha and the other at 0.4.
        float alphaDouble = 0.4f ;
        float alphaTrible = 0.4f ;
        if(mainControls.gameType == EnumGameType.game_double) {
            alphaDouble = 1; 
        }
        else {
            alphaTrible = 1;
        }

        Color myColor = mainControls.panelCustomize.selectColor;
        myColor.a = alphaDouble;

        butonDouble.GetComponent<Button>().image.color = myColor;
        butonDouble.transform.Find("text").GetComponent<Text>().color = myColor;

        myColor.a = alphaTrible;
        butonTrible.GetComponent<Button>().image.color = myColor;
        butonTrible.transform.Find("text").GetComponent<Text>().color = myColor;

    }




    /// <summary>
    /// Butona tıklandığında müzik ve ses
    /// </summary>
    public void butonClicked(int index){

        // Every click plays the button sound before its action.
        mainControls.mySound.buttonClicked();

        // Index map: 0 play, 1 settings toggle, 2 customize, 3 double, 4 triple, 11 sound, 12
        // music; any other index only plays the click sound.
        if(index == 0) {                        //Butona tıklandığında play play oynanacağı methodu çalıştırır
            firstOpening();                     
            mainControls.newGamePlay();         
        }  

        else if(index == 1){                  //Setting tıklama
            settingButtonsIsopenAndClose();
        }

        //Ayarlar açıldığında , ses ve müzik butonaları.
        else if(index == 11){               //Ses
            mainControls.isSound = !mainControls.isSound ; 
            setMusicAndSound();
        }

        else if(index == 12){               //Müzik
            mainControls.isMusic = !mainControls.isMusic ; 
            setMusicAndSound();
        }


        else if(index == 2){                //Customize tıklanınca
            // The customize panel is activated before openPanelCustomize runs, then this menu is
            // hidden.
            mainControls.panelCustomizeGameObject.SetActive(true);
            mainControls.panelCustomize.openPanelCustomize();
            this.gameObject.SetActive(false);
        }

        else if(index == 3){                //2Lü tıklanırsa
            setGameType(EnumGameType.game_double);
        }

        else if(index == 4){                //3Lü tıklanırsa
            setGameType(EnumGameType.game_trible);
        }


        

    }

    //response layer of click
    private void setMusicAndSound(){
        // Applies the new flag to the sound component, redraws the two sprites, then stores the
        // settings through myPrefs.
        mainControls.mySound.isSoundSettingChange();
        buttonSound_and_Music_desing();
        mainControls.myPrefs.setSounds_and_music();
    }
    
    //response layer of click
    private void setGameType(EnumGameType gameType){
        mainControls.setGameType(gameType);
        butonGameDouble_Trible_desing();

        // The best-score texts are rebuilt for the newly chosen type.
        bestScoreDesign();
    }

    /// <summary>
    /// Ayarlar butonuna tıklandığında , Müziğin ve sesin olduğu butonaların , default olaran gizlidirler . Setting olaya tıklanınca Exploringe gider ağadır bunlar
    /// </summary>
    private void settingButtonsIsopenAndClose()
    {
        // Flipped first, so the value passed to the coroutines is the new state.
        isSettingButtonsOpen = !isSettingButtonsOpen;

        //Eğer Açık ise
        if (isSettingButtonsOpen)
        {
            // Opening slides both buttons out from the setting button to their stored positions
            // while fading in, and turns the setting button to 90 degrees on z; closing runs the
            // reverse and turns it back to 0.
            StartCoroutine(enumaratorSettingButtonOpen_and_close(butonSound, butonSetting.GetComponent<RectTransform>().localPosition, vecButtonSound, isSettingButtonsOpen));
            StartCoroutine(enumaratorSettingButtonOpen_and_close(butonMusic, butonSetting.GetComponent<RectTransform>().localPosition, vecButtonMusic, isSettingButtonsOpen));
            StartCoroutine(enumeratorSettingTurn(butonSetting, butonSetting.GetComponent<RectTransform>().eulerAngles, new Vector3(0, 0, 90)));
        }

        //Eğer Kapalı ise
        else
        {
            StartCoroutine(enumaratorSettingButtonOpen_and_close(butonSound, vecButtonSound, butonSetting.GetComponent<RectTransform>().localPosition, isSettingButtonsOpen));
            StartCoroutine(enumaratorSettingButtonOpen_and_close(butonMusic, vecButtonMusic, butonSetting.GetComponent<RectTransform>().localPosition, isSettingButtonsOpen));
            StartCoroutine(enumeratorSettingTurn(butonSetting, butonSetting.GetComponent<RectTransform>().eulerAngles, new Vector3(0, 0, 0)));
        }
    }


    /// <summary>
    /// SETTİNG Butonu döndür
    /// </summary>
    private IEnumerator enumeratorSettingTurn(GameObject button, Vector3 position1, Vector3 position2)
    {
        // Only z is interpolated while x and y stay at position1's; the loop takes 0.3 s, and the
        // last line sets position2 exactly.
        button.GetComponent<RectTransform>().eulerAngles = position1;
        button.SetActive(true);
        float runningTime = 0;
        float totalRunningTime = 0.3f;
        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            button.GetComponent<RectTransform>().eulerAngles = new Vector3(position1.x , position1.y , Vector3.Lerp(position1, position2, runningTime / totalRunningTime).z);

            yield return 0;
        }

        button.GetComponent<RectTransform>().eulerAngles = position2;
    }

    /// <summary>
    /// Müzik ve ses butonlarını açma - Geri Kapatma
    /// </summary>
    private IEnumerator enumaratorSettingButtonOpen_and_close(GameObject button, Vector3 position1, Vector3 positin2, bool isOpen)
    {
        // The image's own color keeps the RGB set in firstSetting; opening starts it from alpha 0.
        Color color = button.GetComponent<Image>().color;
        if (isOpen)
        {
            color.a = 0;
        }


        button.GetComponent<RectTransform>().localPosition = position1;
        button.SetActive(true);
        float runningTime = 0;
        float totalRunningTime = 0.3f;
        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            // Only y moves; x and z stay at position1's until the final snap to positin2.
            button.GetComponent<RectTransform>().localPosition = new Vector3(position1.x, Vector3.Lerp(position1, positin2, runningTime / totalRunningTime).y, position1.z);

            // Alpha follows the time fraction, so at 0.15 s it is 0.5 in both directions.
            if (isOpen) { color.a = (runningTime / totalRunningTime); }
            else { color.a = 1 - (runningTime / totalRunningTime); }
            button.GetComponent<Image>().color = color;
                yield return 0;
        }

        button.GetComponent<RectTransform>().localPosition = positin2;

        // A closed button is hidden and returned to position1, its stored open position.
        if (!isOpen)
        {
            button.SetActive(false);
            button.GetComponent<RectTransform>().localPosition = position1;
        }


    }



    /// <summary>
    /// oyunda gold elde edilirse
    /// </summary>
    private void goldChain_inscrease(int inscrease)
    {

        // The text child is passed so the coroutine can count up the number it shows.
        GameObject textGameobject = goldChain.transform.Find("text").gameObject;

        StartCoroutine(enumerator_GoldChain_inscrease(inscrease , goldChain , textGameobject));
    }

    /// <summary>
    /// GoldChain sayac ve size
    /// </summary>
    private IEnumerator enumerator_GoldChain_inscrease(int inscrease , GameObject goldButton , GameObject goldText)
    {
        // Waits half a second before the count starts.
        yield return new WaitForSeconds(0.5f);
        // The animation uses localScale only, doubling it and back.
        Vector2 scaleNormal = goldButton.transform.localScale;
        Vector2 scaleDouble = scaleNormal + scaleNormal;


        Text text = goldText.GetComponent<Text>();
        float runningTime = 0;
        float totalRunningTime = 0.5f;
        // Lerp takes the fraction of the whole 0.5 s inside each phase, so growth up to 0.2 s
        // stops at t 0.4, a scale of 1.4 times normal; the scale holds until 0.3 s, then shrinks
        // from 1.4 at t 0.6 back to 1.0 at 0.5 s.
        float[] timeSelect = new float[3] { 0.2f , 0.3f , 0.5f};

        // goldTotal already includes the new gold, so counting starts from the total before it and
        // ends on goldTotal.
        int goldInt = mainControls.goldTotal - inscrease;
        mainControls.mySound.goldInscrease();
        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;

            if(runningTime < timeSelect[0]){
                goldButton.transform.localScale = Vector2.Lerp(scaleNormal, scaleDouble, runningTime / totalRunningTime);
            }
          
            else if(runningTime < timeSelect[1]){

            }

            else if(runningTime < timeSelect[2]){
                goldButton.transform.localScale = Vector2.Lerp(scaleDouble, scaleNormal, runningTime / totalRunningTime);
            }

            
            // Count-up example: a goldTotal of 500 after gaining 50 starts at 450 and shows 450 +
            // (int)(50 * 0.5) = 475 at 0.25 s.
            text.text = (goldInt + (int)(inscrease * (runningTime / totalRunningTime))).ToString();
            yield return 0;
        }

        // Sets the exact total and scale, since the last frame can stop short of the fraction or
        // overshoot it.
        text.text = mainControls.goldTotal.ToString();
        goldButton.transform.localScale = scaleNormal;


    }

    /// <summary>
    /// Açılışapndeki en iyi skor
    /// </summary>
    private IEnumerator enumerator_BestScoreFlashing(Text text1 , Text text2)
    {
        // Frame-counted flash: every 10 frames textBest1 toggles, hidden on odd toggles and shown
        // on even ones, so frame 10 hides it and frame 20 shows it; the rate follows the frame
        // rate over 5.5 s.
        float runningTime = 0;
        float totalRunningTime = 5.5f;
        int count = 0;
        int count2 = 0;

        while (runningTime < totalRunningTime)
        {
            count++;

            if(count >= 10){
                count2++;
                count = 0;
                if(count2 % 2 == 0){
                    text1.gameObject.SetActive(true);
                }
                else{
                    text1.gameObject.SetActive(false);
                }
            }
            runningTime += Time.deltaTime;
            
            yield return 0;
        }

        // Always ends with textBest1 visible.
        text1.gameObject.SetActive(true);

    }


    


}
