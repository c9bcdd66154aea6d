/*
 * Builds the whole scene in code and wires it together: a Canvas with four panels, six style
 * objects, one scripts object carrying MainControls, GamerControl, BarrierControl, MySound and
 * three audio sources, the runner, and a playground with the barrier template and two hidden gems.
 * Build creates these shared objects first and calls the four panel builders last, because those
 * builders are handed panel objects made earlier. The panel builders fill each panel and hook its
 * buttons and sliders to the panel's handlers. Make, Text, Image and Buton each create a named
 * child under a parent, so the names given here are the paths that Program's commands look up
 * through GameObject.Find.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the editor would have saved it: the panels under Canvas first, then the
/// character styles, the scripts, the runner, the road and the playground with the barrier template
/// and the gems. Sprites, textures, materials and sounds are blank placeholders.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // Canvas is a root object, and the four panels are its children at local origin.
        GameObject canvas = new GameObject("Canvas");
        GameObject main = Make("PanelMain", canvas), game = Make("PanelGame", canvas);
        GameObject customize = Make("PanelCustomize", canvas), deneme = Make("PanelDeneme", canvas);
        // MainControls.Awake finds each panel with GetComponent on the object stored in its panel
        // fields. These components must therefore sit on the same objects that are handed to
        // mainControls below.
        PanelMain panelMain = main.AddComponent<PanelMain>();
        PanelGame panelGame = game.AddComponent<PanelGame>();
        PanelCustomize panelCustomize = customize.AddComponent<PanelCustomize>();
        PanelDeneme panelDeneme = deneme.AddComponent<PanelDeneme>();

        GameObject styles = new GameObject("styles");
        // Each style object gets four children named a, b, a_ and b_. The count of six matches the
        // six sprites and skybox textures made in BuildCustomize.
        GameObject[] gamersBarriersType = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            gamersBarriersType[i] = Make("style_" + i, styles);
            foreach (string part in new[] { "a", "b", "a_", "b_" })
                Make(part, gamersBarriersType[i]);
        }

        GameObject scripts = new GameObject("scripts");
        // These four controllers must stay together on one object. MainControls.Awake fetches
        // GamerControl, BarrierControl and MySound with GetComponent on its own object, and
        // MySound reads MainControls the same way.
        MainControls mainControls = scripts.AddComponent<MainControls>();
        GamerControl gamerControl = scripts.AddComponent<GamerControl>();
        BarrierControl barrierControl = scripts.AddComponent<BarrierControl>();
        MySound mySound = scripts.AddComponent<MySound>();
        // The three sources are told apart only by the field that holds them, and only the music
        // loops.
        mySound.audioMusic = scripts.AddComponent<AudioSource>();
        mySound.audioMusic.loop = true;
        mySound.audioButton = scripts.AddComponent<AudioSource>();
        mySound.audioGold = scripts.AddComponent<AudioSource>();
        mainControls.panelMainGameObject = main;
        mainControls.panelGameGameObject = game;
        mainControls.panelCustomizeGameObject = customize;
        mainControls.gamersBarriersType = gamersBarriersType;

        // The runner's lanes lie at x 0 and 1.6 (double) or -0.84, 0.76 and 2.36 (triple).
        GameObject gamer = new GameObject("gamer");
        // The runner's body is the child gamer2, not gamer. It gets a solid 0.5-wide box, which is
        // what meets the lane and gem triggers.
        GameObject gamer2 = Make("gamer2", gamer);
        gamer2.AddComponent<Gamer>().scripts = scripts;
        Box(gamer2, 0.5f, false);
        Make("0", gamer2);
        gamerControl.gamer = gamer;
        gamerControl.gamer2 = gamer2;
        // The road is a fresh, empty root that only gamerControl is given.
        gamerControl.roadGameObject = new GameObject("road");

        GameObject playground = new GameObject("playground");
        // The template holds a child named 0, an overlay with children 1_0 to 1_2 and 2_0 to 2_2,
        // and both mode subtrees, so both lane sets exist side by side.
        GameObject barrierTemp = Make("barrierTemp", playground);
        Make("0", barrierTemp);
        GameObject overlay = Make("overlay", barrierTemp);
        for (int i = 0; i < 3; i++)
        {
            Make("1_" + i, overlay);
            Make("2_" + i, overlay);
        }
        // Lane x values are local to barrierTemp. Both sets are spaced 1.6 apart: in triple mode,
        // 0.76 - (-0.84) = 1.6 and 2.36 - 0.76 = 1.6.
        Lanes(Make("GameDouble", barrierTemp), 0, 1.6f);
        Lanes(Make("GameTrible", barrierTemp), -0.84f, 0.76f, 2.36f);
        // A gem stands at -1.6 + 1.6 * lane inside gems, which puts it over the runner's lane in both modes.
        GameObject gems = Make("gems", playground, 1.18f);
        // BarrierControl gets exactly two gems, indexed 0 and 1.
        barrierControl.gemsObject = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject gem = Make("gem_" + i, gems);
            // Box sets depth equal to width, giving (0.7, 1, 0.7), and the next line then deepens
            // it to 4. Against the runner's 0.5 box, the gem touches when the x gap is below (0.7
            // + 0.5) / 2 = 0.6.
            Collider hit = Box(Make("hit", gem), 0.7f, true);
            hit.size.z = 4;
            // Tags count from 1 while the array counts from 0, so gem_0 carries hit_gem1.
            hit.gameObject.tag = "hit_gem" + (i + 1);
            // The gem is tagged and stored before it is hidden. MainControls.gemsHitControl hides
            // it again when it is picked up.
            gem.SetActive(false);
            barrierControl.gemsObject[i] = gem;
        }
        barrierControl.barrierTemp = barrierTemp;
        barrierControl.playgroundBarriers = playground;

        // The builders run last because BuildGame, BuildCustomize and BuildDeneme take panel
        // objects that must already exist.
        BuildMain(panelMain, scripts);
        BuildGame(panelGame, scripts, customize, deneme);
        BuildCustomize(panelCustomize, scripts, game);
        BuildDeneme(panelDeneme, scripts, game);
    }

    static void BuildMain(PanelMain panel, GameObject scripts)
    {
        GameObject main = panel.gameObject;
        panel.scripts = scripts;
        // The number passed is all that tells butonClicked which button fired. Play to Trible use
        // 0 to 4, while sound and music use 11 and 12.
        panel.butonPlay = Buton(main, "butonPlay", () => panel.butonClicked(0), 0);
        panel.butonSetting = Buton(main, "butonSetting", () => panel.butonClicked(1), -300);
        panel.butonCustomize = Buton(main, "butonCustomize", () => panel.butonClicked(2), -400);
        panel.butonDouble = Buton(main, "butonDouble", () => panel.butonClicked(3), -100);
        panel.butonTrible = Buton(main, "butonTrible", () => panel.butonClicked(4), -100);
        // Text adds a child named text under the button, not a component on the button itself.
        Text(panel.butonDouble, "text").text = "2";
        Text(panel.butonTrible, "text").text = "3";
        // Laid out where the settings button slides them to.
        panel.butonSound = Buton(main, "butonSound", () => panel.butonClicked(11), -200);
        panel.butonMusic = Buton(main, "butonMusic", () => panel.butonClicked(12), -100);
        panel.textBest1 = Text(main, "textBest1");
        panel.textBest2 = Text(main, "textBest2");
        panel.goldChain = Make("goldChain", main);
        Text(panel.goldChain, "text");
        Image(panel.goldChain, "gold");
        panel.logoTexts = Make("logoTexts", main).transform;
        Text(panel.logoTexts.gameObject, "text1");
        Text(panel.logoTexts.gameObject, "text2");
        // In both arrays, index 0 is the sprite named off and index 1 the one named on.
        panel.materialSound = new[] { new Sprite { name = "sound_off" }, new Sprite { name = "sound_on" } };
        panel.materialMusic = new[] { new Sprite { name = "music_off" }, new Sprite { name = "music_on" } };
    }

    static void BuildGame(PanelGame panel, GameObject scripts, GameObject customize, GameObject deneme)
    {
        GameObject game = panel.gameObject;
        panel.scripts = scripts;
        panel.panelCustomizeGameObject = customize;
        panel.panelDenemeGameobject = deneme;
        panel.textCountCorrect = Text(game, "textCountCorrect");
        panel.textGold = Text(game, "textGold");
        panel.gold = Image(game, "gold");
        // Left and right share one handler and differ only by 0 and 1. Pause is hooked as a method
        // group that takes no argument.
        Buton(game, "buttonLeft", () => panel.buttonClick(0), 0);
        Buton(game, "buttonRight", () => panel.buttonClick(1), 0);
        Buton(game, "buttonPause", panel.buttonPause, 0);
        GameObject loading = Make("loadingContinue", game);
        Image(loading, "center");
        Image(loading, "front");
        // Video passes false and close passes true to the same handler.
        Buton(loading, "video", () => panel.butonLoadingContinue_Video_or_End(false), 0);
        Text(loading, "text").text = "Continue?";
        Buton(loading, "close", () => panel.butonLoadingContinue_Video_or_End(true), 0);
        panel.loadingContinueGameObecjt = loading;
    }

    static void BuildCustomize(PanelCustomize panel, GameObject scripts, GameObject game)
    {
        GameObject customize = panel.gameObject;
        panel.scripts = scripts;
        panel.panelGameGameObject = game;
        // Buton returns the GameObject, so GetComponent fetches the Button it added. The collapse
        // button gets no listener because its action is null.
        panel.butonClose = Buton(customize, "butonClose", () => panel.buttonClickIndex(0), 0).GetComponent<Button>();
        panel.butonTheme = Buton(customize, "butonTheme", () => panel.buttonClickIndex(1), 0).GetComponent<Button>();
        panel.butonShape = Buton(customize, "butonShape", () => panel.buttonClickIndex(2), 0).GetComponent<Button>();
        panel.buttonCollapse = Buton(customize, "buttonCollapse", null, 0).GetComponent<Button>();
        panel.goldChainGameObject = Make("goldChain", customize);
        Text(panel.goldChainGameObject, "text");
        Image(panel.goldChainGameObject, "gold");
        Image(panel.goldChainGameObject, "plus");
        panel.goldChainVideoGameObject = Make("goldChainVideo", customize);
        Text(panel.goldChainVideoGameObject, "text");
        Image(panel.goldChainVideoGameObject, "gold");
        Image(panel.goldChainVideoGameObject, "video");

        panel.panelColorCustomize = Make("panelColorCustomize", customize);
        panel.colorContent = Make("colorContent", panel.panelColorCustomize);
        panel.colorContent.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 1000);
        panel.tempColor = Make("tempColor", panel.colorContent);
        // Open and Close are template buttons without listeners here. Their image and text
        // children are found by name.
        GameObject open = Buton(panel.tempColor, "Open", null, 0);
        Image(open, "Color");
        Image(open, "back");
        Image(open, "backSelect");
        GameObject close = Buton(panel.tempColor, "Close", null, 0);
        Image(close, "gold");
        Image(close, "lock");
        Text(close, "text");

        panel.panelGamersCustomize = Make("panelGamersCustomize", customize);
        panel.gamerCustomizeContent = Make("gamerCustomizeContent", panel.panelGamersCustomize);
        // The row template carries its own Image and is sized 500 by 100, with every row part made
        // under it.
        GameObject row = Make("tempgamerCustomize", panel.gamerCustomizeContent);
        row.AddComponent<Image>();
        row.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 100);
        panel.tempgamerCustomize = row;
        Buton(row, "ButtonSelect", null, 0);
        panel.gmc_open = Make("gmc_open", row);
        panel.gmc_close = Make("gmc_close", row);
        Image(panel.gmc_close, "gold");
        Image(panel.gmc_close, "lock");
        Text(panel.gmc_close, "text");
        panel.gmc_star1 = Image(panel.gmc_open, "gmc_star1");
        panel.gmc_star2 = Image(panel.gmc_open, "gmc_star2");
        panel.gmc_star3 = Image(panel.gmc_open, "gmc_star3");
        panel.gmc_gamer_img = Image(panel.gmc_open, "gmc_gamer_img");
        panel.gmc_gamer_back = Image(panel.gmc_open, "gmc_gamer_back");
        panel.gmc_back_open = Image(panel.gmc_open, "gmc_back_open");
        panel.gmc_slider = Image(panel.gmc_open, "gmc_slider");
        panel.gmc_slider_back = Image(panel.gmc_open, "gmc_slider_back");
        panel.gmc_slider_back.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 10);
        panel.gmc_textTrans = Text(panel.gmc_open, "gmc_textTrans");
        panel.gmc_textBest = Text(panel.gmc_open, "gmc_textBest");
        panel.gmc_receive = Buton(row, "receive", null, 0);
        Image(panel.gmc_receive, "gold");
        Text(panel.gmc_receive, "text_gold");
        panel.gmc_backSelected = Make("gmc_backSelected", row);

        // Six blank sprites and six blank textures are built in one loop, so both lists are
        // indexed 0 to 5 together.
        panel.gamers_img_double = new Sprite[6];
        panel.texture_skybox = new List<Texture2D>();
        for (int i = 0; i < 6; i++)
        {
            panel.gamers_img_double[i] = new Sprite { name = "gamer_" + i };
            panel.texture_skybox.Add(new Texture2D { name = "skybox_" + i });
        }
        panel.mat_gamer = new Material { name = "mat_gamer" };
        panel.mat_road = new Material { name = "mat_road" };
        panel.mat_barrier = new Material { name = "mat_barrier" };
        panel.mat_gems = new Material { name = "mat_gems" };
        panel.mat_skybox = new Material { name = "mat_skybox" };
        // The render skybox and mat_skybox are the same Material instance, so a texture set
        // through either is seen by both.
        RenderSettings.skybox = panel.mat_skybox;
    }

    static void BuildDeneme(PanelDeneme panel, GameObject scripts, GameObject game)
    {
        GameObject deneme = panel.gameObject;
        panel.scriptler = scripts;
        panel.panelGameGameObject = game;
        panel.textSpeed = Text(deneme, "textSpeed");
        panel.textDistance = Text(deneme, "textDistance");
        panel.sliderSpeed = Make("sliderSpeed", deneme).AddComponent<Slider>();
        // Each slider's float value goes straight to the panel method given as a method group.
        panel.sliderSpeed.onValueChanged.AddListener(panel.sliderGameSpeed);
        panel.sliderDistance = Make("sliderDistance", deneme).AddComponent<Slider>();
        panel.sliderDistance.onValueChanged.AddListener(panel.sliderNextBarrierWidth);
        // Stands for the style dropdown: its whole-number value is the option chosen.
        Slider style = Make("sliderStyle", deneme).AddComponent<Slider>();
        // The cast truncates toward zero, so 2.7 picks option 2 and -0.5 picks option 0.
        style.onValueChanged.AddListener(value => panel.dropdownStyleValueChange((int)value));
        Buton(deneme, "buttonPlayGame", panel.buttonPlayGame, 0);
        Buton(deneme, "butonCustomize", () => panel.butonClisk(0), 0);
    }

    // Each lane's trigger is narrower than a lane and deeper than a frame's run.
    static void Lanes(GameObject mode, params float[] xs)
    {
        // gimp and gimp2 get only a MeshRenderer.
        Make("gimp", mode).AddComponent<MeshRenderer>();
        Make("gimp2", mode).AddComponent<MeshRenderer>();
        GameObject lanes = Make("lanes", mode);
        // Trigger i is named hit_(i+1) and tagged hit_barrier(i+1), so in triple mode the trigger
        // at 2.36 is hit_3 with tag hit_barrier3. Against the runner's 0.5 box, a lane touches
        // when the x gap is below (1.2 + 0.5) / 2 = 0.85. A runner midway between lanes, 0.8 from
        // each, touches both.
        for (int i = 0; i < xs.Length; i++)
        {
            Collider hit = Box(Make("hit_" + (i + 1), lanes, xs[i]), 1.2f, true);
            hit.size.z = 4;
            hit.gameObject.tag = "hit_barrier" + (i + 1);
        }
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
    {
        // parent must not be null, since its transform is read. The position is local to the
        // parent just set, z is always 0, and callers pass only x or y.
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    static Collider Box(GameObject gameObject, float width, bool isTrigger)
    {
        // The collider is the box itself, with height 1 and depth equal to width, so Box(gamer2,
        // 0.5) gives (0.5, 1, 0.5).
        Collider box = gameObject.AddComponent<Collider>();
        box.size = new Vector3(width, 1, width);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// The Text and Image helpers add the component to a new child named name, not to parent.
    /// </summary>
    static Text Text(GameObject parent, string name) => Make(name, parent).AddComponent<Text>();

    static Image Image(GameObject parent, string name) => Make(name, parent).AddComponent<Image>();

    static GameObject Buton(GameObject parent, string name, UnityAction onClick, float y)
    {
        // A button sits at local (0, y) and gets an Image before its Button. A null onClick leaves
        // it with no listener.
        GameObject button = Make(name, parent, 0, y);
        button.AddComponent<Image>();
        Button component = button.AddComponent<Button>();
        if (onClick != null)
            component.onClick.AddListener(onClick);
        return button;
    }
}
