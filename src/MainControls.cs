using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the game: loads and saves the state, starts and ends runs, and judges every barrier opening
/// and gem that the runner reaches. Sits on the scripts object beside GamerControl, BarrierControl
/// and MySound.
/// </summary>
public class MainControls : MonoBehaviour {

    public GameObject panelMainGameObject;
    public GameObject panelGameGameObject;
    public GameObject panelCustomizeGameObject;
    // One object per character style, each with the runner shapes a, b and the openings a_, b_.
    public GameObject[] gamersBarriersType;

    public PanelMain panelMain;
    public PanelGame panelGame;
    public PanelCustomize panelCustomize;
    public GamerControl gamerControl;
    public BarrierControl barrierControl;
    public MySound mySound;
    public MyPrefs myPrefs;

    public EnumGameType gameType;
    public int partStylesIndex;
    public int tempSelectedIndex;                   //selected colour
    public int goldTotal;
    public int maxPart;                             //lanes: 2 or 3
    public bool isSound;
    public bool isMusic;
    public List<int> gamerRowTransition = new List<int>();  //lanes of the openings passed in this run
    public int score;                               //holes in this run

    /// <summary>
    /// Loads the save, or a fresh default one on the first start, before any panel's Start reads it.
    /// </summary>
    void Awake()
    {
        panelMain = panelMainGameObject.GetComponent<PanelMain>();
        panelGame = panelGameGameObject.GetComponent<PanelGame>();
        panelCustomize = panelCustomizeGameObject.GetComponent<PanelCustomize>();
        gamerControl = GetComponent<GamerControl>();
        barrierControl = GetComponent<BarrierControl>();
        mySound = GetComponent<MySound>();
        myPrefs = new MyPrefs(this);

        string json = myPrefs.getGameJson();
        if (json == string.Empty)
        {
            json = panelCustomize.allGameCustomizeToString(true);
        }
        panelCustomize.gameJson = JsonUtility.FromJson<GameJson>(json);
        gameType = panelCustomize.gameJson.gameType;
        partStylesIndex = panelCustomize.gameJson.partStylesIndex;
        tempSelectedIndex = panelCustomize.gameJson.colorIndex;
        goldTotal = panelCustomize.gameJson.goldTotal;
        myPrefs.getSounds_and_music();
    }

    void Start()
    {
        panelCustomize.firstSetting();
        panelCustomize.setColorTempStyle();
        panelGame.firstSetting();
        firstSetting();
        mySound.isSoundSettingChange();

        panelMainGameObject.SetActive(true);
        panelGameGameObject.SetActive(false);
        panelCustomizeGameObject.SetActive(false);
        panelMain.firstSetting();
        panelMain.bestScoreDesign();
    }

    void OnApplicationQuit()
    {
        saveGame();
    }

    /// <summary>
    /// Builds the runner and the barrier pool for the current mode and character style.
    /// </summary>
    public void firstSetting()
    {
        maxPart = 2;
        if (gameType == EnumGameType.game_trible)
        {
            maxPart = 3;
        }
        gamerControl.firstSetting(maxPart, partStylesIndex);
        barrierControl.firstSetttings(maxPart, partStylesIndex);
    }

    public void newGamePlay()
    {
        panelMainGameObject.SetActive(false);
        panelGameGameObject.SetActive(true);
        panelGame.newGameSetting();

        score = 0;
        gamerRowTransition.Clear();
        barrierControl.newGameSettings();
        gamerControl.firstSetting(maxPart, partStylesIndex);
        gamerControl.startGame();
    }

    public void leftRightScroll(bool isLeft)
    {
        gamerControl.leftRightScroll(isLeft);
    }

    /// <summary>
    /// An opening of the runner's own shape scores a hole, and a changing one flips the shape;
    /// any other opening is a crash.
    /// </summary>
    public void barrierHitControl(Barrier barrier, int hitIndex)
    {
        if (barrier.partTypes[hitIndex] == gamerControl.partType)
        {
            score++;
            panelGame.setScoreincrease(score);
            if (barrier.partChange[hitIndex])
            {
                gamerControl.gamerPartChange();
            }
            gamerRowTransition.Add(hitIndex);
            barrierControl.prepeareNextBarrier();
        }
        else
        {
            gamerControl.stopGame();
            barrierControl.barrierGameOver(barrier);
        }
    }

    public void gemsHitControl(GameObject gem, EnumGemsType type)
    {
        gem.SetActive(false);
        panelGame.setGoldincrease((int)type);
        mySound.goldInscrease();
    }

    //the crash animation has ended
    public void barrierGameOverEnd()
    {
        panelGame.loadingContinueStart();
    }

    /// <summary>
    /// Continues the run, or ends it: the run's gold, the character's holes and best score are kept,
    /// the menu shows the result and the game is saved.
    /// </summary>
    public void panelGame_GameEnd_or_Continue(bool isEnd)
    {
        if (!isEnd)
        {
            continueGame();
            return;
        }

        gamerControl.finishGame();
        barrierControl.barrierGameOverFinish();

        int gold = panelGame.goldNewGame;
        goldTotal += gold;
        panelCustomize.gameJson.stGamers[partStylesIndex].totalHole += score;
        int[] bestScore = panelCustomize.gameJson.stGamers[partStylesIndex].bestScore;
        if (score > bestScore[(int)gameType])
        {
            bestScore[(int)gameType] = score;
        }

        // The main panel is shown first, so that its score and gold animations can run.
        panelGame.gameoverAndNewGame();
        panelMain.bestScoreControl(gameType, score, gold);
        saveGame();
    }

    public void continueGame()
    {
        barrierControl.continueGame();
        gamerControl.continueGame();
    }

    public void setGameType(EnumGameType gameType)
    {
        this.gameType = gameType;
        firstSetting();
        saveGame();
    }

    public void setPartStylesIndex(int index)
    {
        partStylesIndex = index;
        firstSetting();
        saveGame();
    }

    public void setTempSelectedIndex(int index)
    {
        tempSelectedIndex = index;
        saveGame();
    }

    void saveGame()
    {
        GameJson gameJson = panelCustomize.gameJson;
        gameJson.gameType = gameType;
        gameJson.partStylesIndex = partStylesIndex;
        gameJson.colorIndex = tempSelectedIndex;
        gameJson.goldTotal = goldTotal;
        myPrefs.setGameJson(panelCustomize.allGameCustomizeToString(false));
    }
}
