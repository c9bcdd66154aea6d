/*
 * Runs a customization screen where the player picks a theme color and a gamer style, and spends
 * gold to unlock locked ones. Start calls firstSetting, which builds the hex color list and sets
 * selectColor from MainControls.tempSelectedIndex, and then prepeare. prepeare tints the header,
 * rebuilds the color grid (prepeare1) and the gamer list (prepeare2) by cloning template objects,
 * and shows one of the two sub-panels. Listeners attached during the rebuild call
 * buttonColorClick, buttonClickGamersIndex or buttonClickGamer_GoldRecieve. These update
 * MainControls and gameJson, run coroutine animations and call openPanelCustomize to rebuild.
 * Every gold change goes through goldChain_inscrease, which counts the displayed total and adds to
 * mainControls.goldTotal only when its animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class PanelCustomize : MonoBehaviour
{
    /// <summary>
    /// butonTheme and butonShape act as tabs: the Image fillCenter of the active one is true.
    /// buttonCollapse is shown at the start of the wait coroutine and the theme slide, and hidden
    /// when they finish or when openPanelCustomize runs.
    /// </summary>
    public Button butonClose, butonTheme, butonShape, buttonCollapse;
    /// <summary>
    /// Holds the MainControls component; several methods fetch it again with GetComponent, which
    /// returns the same component that is cached in mainControls.
    /// </summary>
    public GameObject scripts;
    /// <summary>
    /// Cached in firstSetting, so firstSetting must run before prepeare, which reads goldTotal,
    /// tempSelectedIndex and partStylesIndex from it.
    /// </summary>
    MainControls mainControls;

    public GameObject panelGameGameObject;

    public GameObject panelColorCustomize, panelGamersCustomize;
    /// <summary>
    /// tempColor is the template tile cloned for each color cell. It stays a child of colorContent,
    /// is skipped when old cells are destroyed, and is deactivated after cloning.
    /// </summary>
    public GameObject colorContent, tempColor;
    public GameObject tempgamerCustomize, gamerCustomizeContent;
    /// <summary>
    /// The gmc_ widgets below belong to the gamer row template: prepeare2 configures them for index
    /// i before calling Instantiate, so each clone copies the state set up for its own index.
    /// </summary>
    public GameObject gmc_open, gmc_close;//open, close
    public Image gmc_star1, gmc_star2, gmc_star3, gmc_gamer_img, gmc_gamer_back, gmc_back_open, gmc_slider, gmc_slider_back;
    public Text gmc_textTrans, gmc_textBest;
    public GameObject gmc_receive, gmc_backSelected;
    /// <summary>
    /// Hex strings without the leading '#'. A color's index here is the same as its index in
    /// texture_skybox, in gameJson.sTColors and in tempSelectedIndex.
    /// </summary>
    List<string> colors;
    /// <summary>
    /// Indexed by gamer index, so it needs at least six entries for the loop in prepeare2.
    /// </summary>
    public Sprite[] gamers_img_double;

    /// <summary>
    /// One skybox texture per color index; setColorTempStyle uses the same index as colors.
    /// </summary>
    public List<Texture2D> texture_skybox;
    public Material mat_gamer, mat_road, mat_barrier, mat_skybox, mat_gems;
    /// <summary>
    /// Current theme tint. The code changes its alpha in place before each use, so whatever alpha
    /// the last assignment left is carried along.
    /// </summary>
    public Color selectColor;

    /// <summary>
    /// Chooses which sub-panel prepeare shows. firstSetting resets it to false, so the panel opens
    /// on the gamer list.
    /// </summary>
    bool isCustomizeColorOpen = true;
   
    /// <summary>
    /// Gold counters located by child name: the first needs "text", "gold" and "plus", the second
    /// "text", "gold" and "video".
    /// </summary>
    public GameObject goldChainGameObject, goldChainVideoGameObject;
    private void Start()
    {
        // Order matters: prepeare reads mainControls and colors, which firstSetting sets up.
        firstSetting();
        prepeare();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void firstSetting()
    {
        isCustomizeColorOpen = false;
        mainControls = scripts.GetComponent<MainControls>();

        colors = new List<string>();
        colors.Add("FF6400");
        colors.Add("238C04");
        colors.Add("9700A9");
        colors.Add("13048C");
        colors.Add("a68903");
        colors.Add("4B087B");
        colors.Add("802222");
        colors.Add("0084c5");
        colors.Add("b07db5");
        colors.Add("0cabb1");

        // tempSelectedIndex must be 0–9 here, or colors[i] throws ArgumentOutOfRangeException.
        int i = scripts.GetComponent<MainControls>().tempSelectedIndex;
        Color newCol = new Color();

        // If parsing fails, selectColor keeps whatever value it already had.
        if (ColorUtility.TryParseHtmlString("#" + colors[i], out newCol))
        {

            selectColor = newCol;
        }
    }
    public void openPanelCustomize()
    {
        // Rebuilds the whole panel from current data; every selection or unlock ends by calling
        // this.
        buttonCollapse.gameObject.SetActive(false);
        prepeare();
    }
    void panelCustomizeDesign()
    {
        //titles
        selectColor.a = 1;
        // Alpha steps: the close button gets full alpha and both tabs get 0.7. The gold chain
        // parts go back to 1, so selectColor leaves this method with alpha 1.
        butonClose.GetComponent<Image>().color = selectColor;

        selectColor.a = 0.7f;
        butonShape.GetComponent<Image>().color = selectColor;
        butonTheme.GetComponent<Image>().color = selectColor;

        //goldChain
        selectColor.a = 1f;
        goldChainGameObject.transform.Find("text").GetComponent<Text>().color = selectColor;
        goldChainGameObject.transform.Find("gold").GetComponent<Image>().color = selectColor;
        goldChainGameObject.transform.Find("plus").GetComponent<Image>().color = selectColor;

        goldChainVideoGameObject.transform.Find("text").GetComponent<Text>().color = selectColor;
        goldChainVideoGameObject.transform.Find("gold").GetComponent<Image>().color = selectColor;
        goldChainVideoGameObject.transform.Find("video").GetComponent<Image>().color = selectColor;
    }
    void prepeare()
    {
        panelCustomizeDesign();

        // prepeare2 overwrites selectColor with the freshly parsed color of tempSelectedIndex; the
        // header has already been tinted by then.
        prepeare1();
        prepeare2();

        if (isCustomizeColorOpen)
        {
            panelColorCustomize.SetActive(true);
            panelGamersCustomize.SetActive(false);
            butonTheme.GetComponent<Image>().fillCenter = true;
            butonShape.GetComponent<Image>().fillCenter = false;
        }
        else
        {
            panelColorCustomize.SetActive(false);
            panelGamersCustomize.SetActive(true);
            butonTheme.GetComponent<Image>().fillCenter = false;
            butonShape.GetComponent<Image>().fillCenter = true;

        }
        // Shows the stored total directly, with no counting animation.
        goldChainGameObject.transform.Find("text").GetComponent<Text>().text = mainControls.goldTotal.ToString();
    }
    void prepeare1()
    {
        // GetComponentInChildren<Transform> returns colorContent's own Transform, and enumerating
        // a Transform walks its direct children. Destroy is deferred to the end of the frame, so
        // old cells stay alive while the new ones are added.
        foreach (Transform obj in colorContent.transform.GetComponentInChildren<Transform>())
        {
            if (obj != colorContent.transform && obj != tempColor.transform)
            {

                Destroy(obj.gameObject);
            }
        }
        //boylar
        // Each tile is 40% of the content width. For a width of 500: x_space = 200, and
        // spacing = (500 - 400) / 3 ≈ 33.3.
        float x_space = (colorContent.GetComponent<RectTransform>().sizeDelta.x * 40 / 100);
        float spacing = (colorContent.GetComponent<RectTransform>().sizeDelta.x - x_space * 2) / 3;

        // Builds six tiles from gameJson.sTColors[0..5]; colors has ten entries, so indexing it by
        // i stays in range.
        for (int i = 0; i < 6; i++)
        {
            GameJson.STColor stc = gameJson.sTColors[i];
            bool isOpen = stc.isOpen;
            GameObject objColor = Instantiate(tempColor, colorContent.transform);
            objColor.transform.parent = colorContent.transform;
            objColor.SetActive(true);
            Color newCol = new Color();

            //renkler
            if (isOpen)
            {

                // An unlocked tile shows its own color: full alpha on "Open/Color" and 0.3 alpha
                // on "Open/back".
                string col = colors[i];
                if (ColorUtility.TryParseHtmlString("#" + col, out newCol))
                {

                }

                GameObject objeBack = objColor.transform.Find("Open/Color").transform.gameObject;
                GameObject objeBackBack = objColor.transform.Find("Open/back").transform.gameObject;

                objeBack.GetComponent<Image>().color = newCol;
                newCol.a = 0.3f;
                objeBackBack.GetComponent<Image>().color = newCol;


                // The for variable i is shared by all iterations, so it is copied into index for
                // the lambda to capture this tile's value; isOpen and objColor are already
                // per-iteration locals.
                int index = i;
                objColor.transform.Find("Open").gameObject.GetComponent<Button>().onClick.AddListener(() => buttonColorClick(index, isOpen, objColor));

                GameObject objeBackSelect = objColor.transform.Find("Open/backSelect").transform.gameObject;

                // Only the tile that matches the current tempSelectedIndex shows the selection
                // frame.
                if (i == mainControls.tempSelectedIndex)
                {
                    objeBackSelect.SetActive(true);
                }
                else
                {
                    objeBackSelect.SetActive(false);
                }
                objColor.transform.Find("Close").gameObject.SetActive(false);
            }
            else
            {
                // A locked tile is tinted with the selected theme color, not with its own color,
                // and shows its unlock price stc.prize.
                string col = colors[mainControls.tempSelectedIndex];
                if (ColorUtility.TryParseHtmlString("#" + col, out newCol))
                {
                }
                objColor.transform.Find("Open").gameObject.SetActive(false);

                Transform closeGold = objColor.transform.Find("Close/gold");
                Transform closeLock = objColor.transform.Find("Close/lock");
                Transform closeText = objColor.transform.Find("Close/text");
                newCol.a = 0.9f;
                closeGold.GetComponent<Image>().color = newCol;
                newCol.a = 0.7f;
                closeLock.GetComponent<Image>().color = newCol;
                newCol.a = 0.9f;
                closeText.GetComponent<Text>().color = newCol;
                
                closeText.GetComponent<Text>().text = stc.prize.ToString();

                int index = i;
                objColor.transform.Find("Close").gameObject.GetComponent<Button>().onClick.AddListener(() => buttonColorClick(index, isOpen, objColor));
            }

            //konumlandırmalar
            objColor.GetComponent<RectTransform>().sizeDelta = new Vector2(x_space, x_space);


            // The column is i % 2 and the row is i / 2. For width 500 (x_space 200, spacing
            // ≈33.3), i = 3 gives x = 233.3 + 33.3 + 100 ≈ 366.7 and y = -233.3 - 100 - 33.3 ≈
            // -366.7. Mathf.Floor receives an integer quotient already.
            objColor.GetComponent<RectTransform>().transform.localPosition = new Vector3(i % 2 * (spacing + x_space) + spacing + x_space / 2, -(spacing + x_space) * Mathf.Floor(i / 2) - x_space / 2 - spacing);



            objColor.name = "Color_" + i.ToString();
        }
        // Content height uses colors.Count: ten colors give 5 rows, so width 500 yields 5 × 233.3
        // + 33.3 + 400 ≈ 1600.
        colorContent.GetComponent<RectTransform>().sizeDelta = new Vector2(colorContent.GetComponent<RectTransform>().sizeDelta.x, Mathf.Ceil(colors.Count / 2f) * (x_space + spacing) + spacing + x_space * 2);


        // Hides only the template; each clone was activated explicitly on creation.
        tempColor.SetActive(false);
    }
    void prepeare2()
    {
        // Row geometry comes from the template: its height, its x position and a gap of one fifth
        // of the height.
        float rowHeight = tempgamerCustomize.GetComponent<RectTransform>().sizeDelta.y;
        Vector2 tempVector = tempgamerCustomize.GetComponent<RectTransform>().localPosition;
        float rowGap = rowHeight / 5;

        foreach (Transform obj in gamerCustomizeContent.transform.GetComponentInChildren<Transform>())
        {
            if (obj != gamerCustomizeContent.transform && obj != tempgamerCustomize.transform)
            {

                Destroy(obj.gameObject);
            }
        }

        // Reparses the selected theme color into col, which is reused below with different alphas
        // for each widget.
        int colorIndex = scripts.GetComponent<MainControls>().tempSelectedIndex;
        Color col = new Color();
        if (ColorUtility.TryParseHtmlString("#" + colors[colorIndex], out col))
        {

        }
        selectColor = col;

        // Six rows from gameJson.stGamers[0..5].
        for (int i = 0; i < 6; i++)
        {
            GameJson.STGamers gamer = gameJson.stGamers[i];
            bool isOpen = gamer.isOpen;
            bool isGetGold = false;



            // For an unlocked gamer, the template's open widgets are tinted at alphas 0.4, 0.6 and
            // 1, and the locked overlay is hidden.
            if (isOpen)
            {
                col.a = 0.4f;
                gmc_back_open.color = col;
                col.a = 0.6f;
                gmc_gamer_back.color = col;

                col.a = 1f;
                gmc_slider.color = col;
                col.a = 0.9f;

                // Stars start hidden and each is shown only if its starsGet flag is set, so
                // starsGet needs at least three entries.
                gmc_star1.gameObject.SetActive(false);
                gmc_star2.gameObject.SetActive(false);
                gmc_star3.gameObject.SetActive(false);

                col.a = 0.9f;
                gmc_star1.color = col;

                if (gamer.starsGet[0])
                {
                    gmc_star1.gameObject.SetActive(true);
                    gmc_star1.color = col;
                }
                if (gamer.starsGet[1])
                {
                    gmc_star2.gameObject.SetActive(true);
                    gmc_star2.color = col;
                }
                if (gamer.starsGet[2])
                {
                    gmc_star3.gameObject.SetActive(true);
                    gmc_star3.color = col;
                }



                // The selection frame marks only the row that equals mainControls.partStylesIndex.
                if (i == mainControls.partStylesIndex)
                {
                    gmc_backSelected.SetActive(true);
                }
                else
                {
                    gmc_backSelected.SetActive(false);
                }

                // The bar is hidden below 1%. Otherwise its width is the back width times
                // percent / 100. For example, a back width of 300 with percent = 50 gives 150.
                float percent = gameJson.starsControlsPercent(i);
                if (percent < 1)
                {
                    gmc_slider.gameObject.SetActive(false);
                    gmc_slider_back.gameObject.SetActive(false);
                }
                else
                {
                    gmc_slider.gameObject.SetActive(true);
                    gmc_slider_back.gameObject.SetActive(true);
                    float sliderWidth = gmc_slider_back.GetComponent<RectTransform>().sizeDelta.x * percent / 100;
                    gmc_slider.GetComponent<RectTransform>().sizeDelta = new Vector3(sliderWidth, gmc_slider.GetComponent<RectTransform>().sizeDelta.y);
                }

                // A nonzero reward shows the receive button with its amount and sets isGetGold, so
                // a receive listener is attached to the clone further down.
                int rewardGold = gameJson.starsControlsGold(i);
                if (rewardGold == 0)
                {
                    gmc_receive.gameObject.SetActive(false);
                }
                else
                {
                    gmc_receive.gameObject.SetActive(true);
                    gmc_receive.transform.Find("text_gold").GetComponent<Text>().text = rewardGold.ToString();
                    col.a = 1f;
                    gmc_receive.GetComponent<Image>().color = col;
                    isGetGold = true;
                }

                gmc_close.SetActive(false);

                gmc_open.SetActive(true);

                gmc_textBest.gameObject.SetActive(true);
                gmc_textTrans.gameObject.SetActive(true);

                gmc_textTrans.text = gamer.totalHole.ToString() + " Hole";
                // bestScore is indexed by the game mode cast to int. The line below hides this
                // text when that score is 0, and the hole count is hidden when it is 0.
                gmc_textBest.text = "Best " + gamer.bestScore[(int)mainControls.gameType].ToString();


                if (gamer.bestScore[(int)mainControls.gameType] == 0)
                {
                    gmc_textBest.gameObject.SetActive(false);
                }
                if (gamer.totalHole == 0)
                {
                    gmc_textTrans.gameObject.SetActive(false);
                }

                gmc_gamer_img.sprite = gamers_img_double[i];

            }
            else
            {
                // For a locked gamer, the reward, open view and selection frame are hidden, and
                // the lock overlay shows gamer.prize in the theme tint.
                gmc_receive.gameObject.SetActive(false);
                gmc_open.SetActive(false);
                gmc_close.SetActive(true);
                gmc_backSelected.SetActive(false);

                Transform closeGold = gmc_close.transform.Find("gold");
                Transform closeLock = gmc_close.transform.Find("lock");
                Transform closeText = gmc_close.transform.Find("text");
                col.a = 0.9f;
                closeGold.GetComponent<Image>().color = col;
                col.a = 0.7f;
                closeLock.GetComponent<Image>().color = col;
                col.a = 0.9f;
                closeText.GetComponent<Text>().color = col;

                closeText.GetComponent<Text>().text = gamer.prize.ToString();

            }


            // Cloned only after the template is configured, so the copy carries this row's
            // settings. The parent is already set by Instantiate, and the following line sets it
            // again.
            GameObject objGamer = Instantiate(tempgamerCustomize, gamerCustomizeContent.transform);
            objGamer.transform.parent = gamerCustomizeContent.transform;
            // Rows are stacked downward, with a gap of a fifth of the row height. For rowHeight = 100
            // (rowGap = 20): row 0 is at y = -60 and row 1 at y = -180.
            objGamer.GetComponent<RectTransform>().transform.localPosition = new Vector2(tempVector.x, -(rowHeight + rowGap) * i - (rowHeight + rowGap) / 2);

            objGamer.name = "Gamer_temp_" + i.ToString();

            objGamer.SetActive(true);


            // The clone's own background Image is turned off, while its child widgets stay
            // visible.
            objGamer.GetComponent<Image>().enabled = false;



            int index = i;
            // Every row gets a select listener, locked or not; buttonClickGamersIndex decides
            // between selecting and buying.
            objGamer.transform.Find("ButtonSelect").gameObject.GetComponent<Button>().onClick.AddListener(() => buttonClickGamersIndex(index, isOpen, objGamer));

            // Only rows with a pending reward get a receive listener; other clones keep the
            // template's listeners, since the template is never given any here.
            if (isGetGold)
            {
                objGamer.transform.Find("receive").GetComponent<Button>().onClick.AddListener(() => buttonClickGamer_GoldRecieve(objGamer, index));
            }
        }
        // Hides only the template; each clone was activated explicitly.
        tempgamerCustomize.SetActive(false);
    }
    void colorObjeSelected(int index)
    {

    }
    public void setColorTempStyle()
    {
        // One index drives both the material color and the skybox texture, so texture_skybox needs
        // an entry for every selectable color.
        int index = scripts.GetComponent<MainControls>().tempSelectedIndex;
        string colorHex = colors[index];
        Color newCol = new Color();

        if (ColorUtility.TryParseHtmlString("#" + colorHex, out newCol))
        {


            // These are material assets, so the new color reaches every renderer that shares them.
            // This happens only when the hex parses.
            mat_road.color = newCol;
            mat_gamer.color = newCol;
            mat_barrier.color = newCol;
            mat_gems.color = newCol;
        }

        Texture2D texture = texture_skybox[index];

        // All six faces of the skybox material get the same texture.
        mat_skybox.SetTexture("_FrontTex", texture);
        mat_skybox.SetTexture("_BackTex", texture);
        mat_skybox.SetTexture("_LeftTex", texture);
        mat_skybox.SetTexture("_RightTex", texture);
        mat_skybox.SetTexture("_UpTex", texture);
        mat_skybox.SetTexture("_DownTex", texture);

        // Stored for the next panelCustomizeDesign, which runs in the openPanelCustomize calls
        // that follow.
        selectColor = newCol;
    }
    void buttonColorClick(int index, bool isOpen, GameObject tile)
    {
        mainControls.mySound.buttonClicked();
        GameJson.STColor stc = gameJson.sTColors[index];
        // An unlocked color is selected at once; the materials are restyled and the panel is
        // rebuilt.
        if (isOpen)
        {
            scripts.GetComponent<MainControls>().setTempSelectedIndex(index);
            setColorTempStyle();
            openPanelCustomize();
        }
        else
        {
            // A locked color is bought when enough gold is held. The counter starts counting down,
            // the tile pulses, and after 0.5 s code 2 marks it open, selects it and rebuilds. For
            // example, 300 gold and prize 250 counts down to 50.
            if (mainControls.goldTotal >= stc.prize)
            {
                goldChain_inscrease(-stc.prize);
                StartCoroutine(enumerator_BigAndSmaal(tile, false));
                StartCoroutine(enumarator_wait(0.5f, 2, index));
            }
            else
            {
                // Too little gold: an increase of 0 runs only the counter pulse and leaves the
                // total unchanged.
                goldChain_inscrease(0);
            }

        }
    }
    public void buttonClickGamersIndex(int index, bool isOpen, GameObject tile)
    {
        mainControls.mySound.buttonClicked();
        GameJson.STGamers stg = gameJson.stGamers[index];
        if (isOpen)
        {
            // An unlocked gamer becomes the selected style, then the panel is rebuilt.
            scripts.gameObject.GetComponent<MainControls>().setPartStylesIndex(index);
            openPanelCustomize();
        }
        else
        {
            // Same purchase flow as colors, but code 1 unlocks stGamers[index] and selects it
            // after 0.5 s.
            if (mainControls.goldTotal >= stg.prize)
            {
                StartCoroutine(enumerator_BigAndSmaal(tile, true));
                goldChain_inscrease(-stg.prize);
                StartCoroutine(enumarator_wait(0.5f, 1, index));
            }
            else
            {
                goldChain_inscrease(0);
            }
        }
    }
    public void buttonClickGamer_GoldRecieve(GameObject gamerObject, int index)
    {
        mainControls.mySound.buttonClicked();

        GameObject gold = gamerObject.transform.Find("receive/gold").gameObject;
        GameObject text_gold = gamerObject.transform.Find("receive/text_gold").gameObject;

        // The reward is recorded in gameJson first; the fly-in animation then adds the amount
        // shown on the button to the counter.
        gameJson.isNextGoldReceive(index);

        // The fly-in reparents the coin and its text out of the row, so the rebuild started 0.5 s
        // later, after the 0.3 s flight, does not destroy them with the row.
        StartCoroutine(enumarator_GoldChain_gamerType_increase(gold, text_gold));
        StartCoroutine(enumarator_wait(0.5f, 3, 0));
    }

    /// <summary>
    /// Waits totalRunningTime of accumulated frame time, then runs an action picked by
    /// enumaratorIndex: 1 unlocks and selects a gamer, 2 unlocks and selects a color, 3 only
    /// rebuilds. Any other code just hides buttonCollapse.
    /// </summary>
    IEnumerator enumarator_wait(float totalRunningTime, int enumaratorIndex, int index)
    {
        buttonCollapse.gameObject.SetActive(true);
        float runningTime = 0.0f;
        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            // Yielding 0 resumes on the next frame.
            yield return 0;
        }
        if (enumaratorIndex == 1)
        {
            gameJson.stGamers[index].isOpen = true;
            scripts.GetComponent<MainControls>().setPartStylesIndex(index);
            openPanelCustomize();
        }
        else if (enumaratorIndex == 2)
        {
            gameJson.sTColors[index].isOpen = true;
            scripts.GetComponent<MainControls>().setTempSelectedIndex(index);
            setColorTempStyle();
            openPanelCustomize();
        }
        else if (enumaratorIndex == 3)
        {
            openPanelCustomize();
        }
        buttonCollapse.gameObject.SetActive(false);
    }

    IEnumerator enumerator_BigAndSmaal(GameObject tile, bool isBig)
    {
        Vector2 p1 = tile.GetComponent<RectTransform>().localScale;
        // The target is half the starting scale. Shrinking uses t = runningTime / 0.4 but stops at
        // 0.3 s, so with scale 1 it reaches about 0.625. From 0.3 s to 0.5 s it grows from the
        // reached scale back to p1 with t = (runningTime - 0.3) / 0.2.
        Vector2 p2 = p1 - p1 / 2;

        float runningTime = 0.0f;
        float totalRunningTime = 0.4f;
        float[] timeSelect = { 0.3f, 0.3f, 0.5f };
        bool isControl = false;

        while (runningTime < timeSelect[2])
        {
            runningTime += Time.deltaTime;

            if (runningTime < timeSelect[0])
            {
                tile.GetComponent<RectTransform>().localScale = Vector2.Lerp(p1, p2, (runningTime) / totalRunningTime);
            }
            else if (runningTime == timeSelect[1])
            {

            }
            else if (runningTime < timeSelect[2])
            {
                if (!isControl)
                {
                    // Captured once on the first grow frame, so growth starts where the shrink
                    // actually stopped.
                    p2 = tile.GetComponent<RectTransform>().localScale;
                    isControl = true;
                }

                tile.GetComponent<RectTransform>().localScale = Vector2.Lerp(p2, p1, (runningTime - timeSelect[1]) / (0.2f));

            }
            yield return 0;

        }
        // Snaps to the original scale in case the last frame overshot.
        tile.GetComponent<RectTransform>().localScale = p1;
    }
    IEnumerator enumarator_GoldChain_gamerType_increase(GameObject gold, GameObject text_gold)
    {
        // Start and end world positions are read before reparenting; assigning transform.parent
        // keeps the world position, so the flight starts where the button was.
        Vector3 p1 = gold.transform.position;
        Vector3 p2 = goldChainGameObject.transform.Find("gold").transform.position;

        Vector3 p3 = text_gold.transform.position;
        Vector3 p4 = goldChainGameObject.transform.Find("text").transform.position;

        gold.transform.parent = goldChainGameObject.transform.Find("gold").transform.parent;
        text_gold.transform.parent = goldChainGameObject.transform.Find("text").transform.parent;


        float runningTime = 0.0f;
        float totalRunningTime = 0.3f;

        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;

            // Moves both objects in a straight line over 0.3 s toward the counter's icon and text.
            gold.transform.position = Vector3.Lerp(p1, p2, (runningTime) / totalRunningTime);
            text_gold.transform.position = Vector3.Lerp(p3, p4, (runningTime) / totalRunningTime);


            yield return 0;
        }

        gold.SetActive(false);
        text_gold.SetActive(false);
        // Destroy takes effect at the end of the frame, so the Text is still readable below. If
        // parsing fails, goldValue is 0 and only the pulse runs.
        Destroy(gold);
        Destroy(text_gold);


        int goldValue;
        int.TryParse(text_gold.GetComponent<Text>().text, out goldValue);
        goldChain_inscrease(goldValue);

    }
    void goldChain_inscrease(int inscrease)
    {
        GameObject goldIcon = goldChainGameObject.transform.Find("gold").gameObject;
        GameObject goldText = goldChainGameObject.transform.Find("text").gameObject;

        // Negative values spend, 0 only pulses, and positive values add with a sound.
        StartCoroutine(enumerator_GoldChain_inscrease(inscrease, goldIcon, goldText));
    }
    IEnumerator enumerator_GoldChain_inscrease(int inscrease, GameObject goldIcon, GameObject goldText)
    {
        Vector2 p1 = goldIcon.GetComponent<RectTransform>().sizeDelta;
        // Target sizes are double the originals. Growing lasts until 0.2 s with t = runningTime /
        // 0.5, reaching 1.4×; the size holds until 0.3 s. Shrinking lerps from 2× back with t
        // starting at 0.6, which is also 1.4×. For example, 40 → 56 → 40.
        Vector2 p2 = p1 + p1;

        Vector2 p3 = goldText.GetComponent<RectTransform>().sizeDelta;
        Vector2 p4 = p3 + p3;

        Text text = goldText.GetComponent<Text>();
        if (inscrease > 0)
        {
            mainControls.mySound.goldInscrease();
        }

        float runningTime = 0.0f;
        float totalRunningTime = 0.5f;

        float[] timeSelect = { 0.2f, 0.3f, 0.5f };
        // The counter shows this snapshot plus the elapsed share of the change. For example,
        // snapshot 300 and change -250 shows 175 at 0.25 s.
        int goldInt = mainControls.goldTotal;

        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;

            if (runningTime < timeSelect[0])
            {
                goldIcon.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(p1, p2, (runningTime) / totalRunningTime);
                goldText.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(p3, p4, (runningTime) / totalRunningTime);
            }
            else if (runningTime < timeSelect[1])
            {

            }
            else if (runningTime < timeSelect[2])
            {
                goldIcon.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(p2, p1, (runningTime) / totalRunningTime);
                goldText.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(p4, p3, (runningTime) / totalRunningTime);
            }


            text.text = (goldInt + ((int)(inscrease * (runningTime / totalRunningTime)))).ToString();

            yield return 0;

        }
        // goldTotal changes only after the 0.5 s animation, so reads during it still see the old
        // total.
        mainControls.goldTotal+= inscrease;
        text.text = mainControls.goldTotal.ToString();
        goldIcon.GetComponent<RectTransform>().sizeDelta = p1;
        goldText.GetComponent<RectTransform>().sizeDelta = p3;

    }
    ////////////////////
    public void buttonClickIndex(int index)
    {
        // Index 0 returns to the main panel and deactivates this one. Index 1 slides in the color
        // panel, and index 2 the gamer panel. Both stay active during the slide, and the coroutine
        // deactivates the outgoing one.
        mainControls.mySound.buttonClicked();
        if (index == 0)
        {
            mainControls.panelMainGameObject.SetActive(true);
            mainControls.panelMain.firstSetting();
            gameObject.SetActive(false);
        }
        if (index == 1)
        {
            isCustomizeColorOpen = true;
            butonTheme.GetComponent<Image>().fillCenter = true;
            butonShape.GetComponent<Image>().fillCenter = false;
            panelColorCustomize.SetActive(true);
            panelGamersCustomize.SetActive(true);
            buttonCollapse.gameObject.SetActive(true);

            StartCoroutine(enumaratorCustomizePanel(panelColorCustomize, panelGamersCustomize, false));

        }
        else if (index == 2)
        {
            isCustomizeColorOpen = false;
            butonTheme.GetComponent<Image>().fillCenter = false;
            butonShape.GetComponent<Image>().fillCenter = true;
            panelColorCustomize.SetActive(true);
            panelGamersCustomize.SetActive(true);
            StartCoroutine(enumaratorCustomizePanel(panelGamersCustomize, panelColorCustomize, true));

        }
    }
    IEnumerator enumaratorCustomizePanel(GameObject panel1, GameObject panel2, bool isLeft)
    {
        // panel1 is the incoming panel: it jumps one screen width aside and slides back to its
        // original x. panel2 slides one width the other way. With isLeft false, panel1 enters from
        // the right and panel2 leaves to the left.
        Vector3 panel1v = panel1.transform.localPosition;
        Vector3 panel2v = panel2.transform.localPosition;

        float wid = Screen.width;
        if (!isLeft)
        {
            wid = -wid;
        }


        Vector3 panel1v_2 = new Vector3(panel1v.x - wid, panel1v.y, panel1v.z);
        Vector3 panel2v_2 = new Vector3(panel2v.x + wid, panel1v.y, panel1v.z);

        panel1.transform.localPosition = panel1v_2;


        float runningTime = 0.0f;
        float totalRunningTime = 0.3f;
        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            panel1.transform.localPosition = new Vector3(Vector3.Lerp(panel1v_2, panel1v, (runningTime) / totalRunningTime).x, panel1v.y, panel1v.z);
            panel2.transform.localPosition = new Vector3(Vector3.Lerp(panel2v, panel2v_2, (runningTime) / totalRunningTime).x, panel2v.y, panel2v.z);
            yield return 0;
        }
        // Both positions are restored after the slide; deactivating panel2 keeps only panel1
        // visible.
        panel1.transform.localPosition = panel1v;
        panel2.transform.localPosition = panel2v;
        panel1.SetActive(true);
        panel2.SetActive(false);

        buttonCollapse.gameObject.SetActive(false);
    }

    /// <summary>
    /// Live customization data read by index in every method above: sTColors and stGamers, each
    /// with at least six entries.
    /// </summary>
    public GameJson gameJson;
    /// <summary>
    /// With isFirst true, a new GameJson is built, run through its three first-setting methods and
    /// serialized. Otherwise the live gameJson field is serialized. The local variable shadows the
    /// field, so the else branch reads it through this. JsonUtility writes only serializable
    /// fields.
    /// </summary>
    public string allGameCustomizeToString(bool isFirst)
    {
        GameJson gameJson;
        string str = string.Empty;

        if (isFirst)
        {
            gameJson = new GameJson();

            gameJson.firstSettings();
            gameJson.firstSettingsGamers();
            gameJson.firstSettingsColors();
            str = JsonUtility.ToJson(gameJson);
        }
        else
        {
            gameJson = this.gameJson;
            str = JsonUtility.ToJson(gameJson);
        }
        return str;
    }
}
