/*
 * Holds the game's serializable state: chosen game type, style and color indexes, gold total, best
 * scores and play counts per game type, a color table and a player table with star goals. The
 * firstSettings methods fill the defaults and must run before the star methods, which index
 * stGamers, stars, starsGet and starsGold. Star progress is staged on totalHole: stars[0],
 * stars[1] and stars[2] are needed one after another, so with defaults the second star needs 100 +
 * 250 = 350 in all and the third 850.
 */
using UnityEngine;

public class GameJson  {

	[System.Serializable]
	public struct STColor{
		public int index ;
		public int prize ;
		public bool isOpen;
	}
	[System.Serializable]
	public struct STGamers{
		public int index ;
		public int[] bestScore;
		public int totalHole;
		public bool isOpen ;
		public int prize ;
		public int gamersTypeStyle;
		public int[] stars;
		public bool[] starsGet;
	}
	public EnumGameType gameType;
	public int partStylesIndex;
	public int colorIndex;
	public int goldTotal;
	public int[] bestScoreGameType;
	public int[] gamePlays;
	public int openingNumber;
	public string userLocalId;
	public int version;
	public int firstVersion;
	public STColor[] sTColors ;
	public int[] starsGold;
	public STGamers[] stGamers;			//oyuncuların bilgilerininin saklandığı array

	public void firstSettings(){
		// Both arrays hold one slot per EnumGameType value and are read as [(int)gameType]: 0 for
		// game_double, 1 for game_trible.
		bestScoreGameType = new int[2]; bestScoreGameType[0] = 0 ; bestScoreGameType[1] = 0;
		gameType = EnumGameType.game_double;
		partStylesIndex = 0;
		colorIndex = 0;
		goldTotal = 0;
		gamePlays = new int[2]; gamePlays[0] = 0 ; gamePlays[1] = 0;
		openingNumber = 0;
		userLocalId = string.Empty;
		version = 0; firstVersion = 0;
	}

	public void firstSettingsColors(){
		sTColors = new STColor[10];
		for (int i = 0; i < sTColors.Length; i++)
		{
			sTColors[i].index = i;
			sTColors[i].prize = 200 ;
			sTColors[i].isOpen = false;
		}
		// Only the first color starts unlocked, and every color costs 200.
		sTColors[0].isOpen = true;
	}

	public void firstSettingsGamers(){
		stGamers = new STGamers[10];
		for (int i = 0; i < stGamers.Length; i++)
		{
			stGamers[i].index = i;
			stGamers[i].bestScore = new int[2] ; stGamers[i].bestScore[0] = 0 ; stGamers[i].bestScore[1] = 0;
			stGamers[i].totalHole = 0;
			stGamers[i].isOpen = false;
			// Price rises by 50 per slot, from 200 at slot 0 to 650 at slot 9.
			stGamers[i].prize = 200 + i * 50;
			stGamers[i].gamersTypeStyle = 0;
			stGamers[i].stars = new int[3]; stGamers[i].stars[0] = 100 ; stGamers[i].stars[1] = 250; stGamers[i].stars[2] = 500;
			stGamers[i].starsGet = new bool[3]; stGamers[i].starsGet[0] = false; stGamers[i].starsGet[1] = false; stGamers[i].starsGet[2] = false;
		}
		stGamers[0].isOpen = true;

		starsGold = new int[3];
		// Gold paid for each star, matched by index to the stars goals.
		starsGold[0] = 50 ; starsGold[1] = 100; starsGold[2] = 200 ;
	}

	//Son yıldızdan devam edilecekse onun da ödül kazanılmadı mı durumunu ayarlar
	public void isNextGoldReceive(int index){
		// STGamers is a struct, so gamer is a copy and is written back at the end; the loop flags
		// only the first unearned star, then leaves by pushing j to the array length.
		STGamers gamer = stGamers[index];
		for (int j = 0; j < gamer.starsGet.Length; j++)
		{
			if(!gamer.starsGet[j])
			{
				gamer.starsGet[j] = true;
				j = gamer.starsGet.Length;
			}
		}
		stGamers[index] = gamer;
	}

	//her yıldızın ödül kazanma kısmının yüzdesel durumu
	public float starsControlsPercent(int index){
		STGamers gamer =  stGamers[index];
		float returnValue = 0;
		int starGoal = 0;
		int starHoles = 0;
		if(gamer.totalHole == 0) return 0;
		if(!gamer.starsGet[0]){
			starGoal = gamer.stars[0];
			starHoles = gamer.totalHole;
			// totalHole 40 gives 4000 / 100 = 40; the result stays 0 once all three stars are
			// earned.
			returnValue = ( 100 * starHoles ) / ( starGoal ) ;
		}
		else if(!gamer.starsGet[1]){
			starGoal = gamer.stars[1];
			starHoles = gamer.totalHole - gamer.stars[0];
			// Stage two counts only holes past stars[0], and the int division finishes before the
			// float store: totalHole 130 gives (100 * 30) / 250 = 12.
			returnValue = (100 * starHoles) / ( starGoal) ;
		}
		else if(!gamer.starsGet[2]){
			starGoal = gamer.stars[2];
			starHoles = gamer.totalHole - gamer.stars[0] - gamer.stars[1];
			returnValue = (100 * starHoles) / ( starGoal) ;
		}
		 
		 // Caps progress at 100 when holes pass the current goal.
		 if(returnValue > 100 ) returnValue = 100f;
		
		return returnValue;
	}

	//her yıldıza ulaştıkdan sonra 
	public int starsControlsGold(int index){

	 	STGamers  gamer = stGamers[index];
		int starGoal = 0;
		int starHoles = 0;
		int returnGold = 0;
		if(gamer.totalHole == 0) return 0;
		// Returns the current star's gold only once its goal is met, else 0, and does not set
		// starsGet: totalHole 360 with the first star earned gives 360 - 100 = 260 >= 250, paying
		// starsGold[1] = 100.
		if(!gamer.starsGet[0]){
			starGoal = gamer.stars[0];
			starHoles = gamer.totalHole ;
			if(starHoles >= starGoal){
				returnGold = starsGold[0];
			}
		}
		else if(!gamer.starsGet[1]){
			starGoal = gamer.stars[1];
			starHoles = gamer.totalHole - gamer.stars[0];
			if(starHoles >= starGoal){
				returnGold = starsGold[1];
			}
		}
		else if(!gamer.starsGet[2]){
			starGoal = gamer.stars[2];
			starHoles = gamer.totalHole - gamer.stars[0] - gamer.stars[1];
			if(starHoles >= starGoal){
				returnGold = starsGold[2];
			}
		}		
		return returnGold;
	}

}

[System.Serializable]
public enum EnumGameType{
	game_double,
	game_trible
}

public enum EnumSubmitType
{
	firstEntry,
	gameCompleted
}

[System.Serializable]
public enum EnumPartType{
	normal = 0,
	a = 1,
	b = 2,
}

public enum EnumGemsType
{
	GemsNorm = 1,
	GemsStar = 2
}
