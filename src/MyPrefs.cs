using UnityEngine;

/// <summary>
/// Keeps the sound and music settings and the game's JSON in PlayerPrefs.
/// </summary>
public class MyPrefs {

    MainControls mainControls;

    public MyPrefs(MainControls mainControls)
    {
        this.mainControls = mainControls;
    }

    public void setSounds_and_music()
    {
        PlayerPrefs.SetInt("isSound", mainControls.isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", mainControls.isMusic ? 1 : 0);
    }

    //both are on until they are first changed
    public void getSounds_and_music()
    {
        mainControls.isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        mainControls.isMusic = PlayerPrefs.GetInt("isMusic", 1) == 1;
    }

    //empty before the first save
    public string getGameJson()
    {
        return PlayerPrefs.GetString("gameJson", string.Empty);
    }

    public void setGameJson(string json)
    {
        PlayerPrefs.SetString("gameJson", json);
    }
}
