/*
 * Test panel that tunes play from sliders: it reads and writes BarrierControl.nextBarrierWidth and
 * GamerControl.gamerStartSpeed on the scriptler object and shows both values in labels. It also
 * forwards a dropdown to MainControls.setPartStylesIndex and can start play or open the customize
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDeneme : MonoBehaviour {
	public GameObject scriptler;
	public GameObject panelGameGameObject;
	public Text textSpeed;
	public Text textDistance;
	public Slider sliderSpeed;
	public Slider sliderDistance;
	public Text textSkor;
	private float yanipSonme = 0;
	// Use this for initialization
	void Start () {
		firstSetting();        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void firstSetting(){
		panelGameGameObject.SetActive(false);
		panelGameGameObject.GetComponent<PanelGame>().panelCustomizeGameObject.SetActive(false);
		// Sliders start at the components' current values, so the panel opens showing the live
		// settings.
		sliderDistance.value = scriptler.gameObject.GetComponent<BarrierControl>().nextBarrierWidth; 
		sliderSpeed.value = scriptler.gameObject.GetComponent<GamerControl>().gamerStartSpeed; 
		textSpeed.text = "Hız: " + sliderSpeed.value;
		textDistance.text = "Mesafe : " + sliderDistance.value;

	}
	#region slider
	public void sliderNextBarrierWidth(float val){
		scriptler.gameObject.GetComponent<BarrierControl>().nextBarrierWidth = val; 
		// The label reads the slider rather than val; both match when the slider raised the call.
		textDistance.text = "Mesafe : " + sliderDistance.value;
	}

	public void sliderGameSpeed(float val){
		scriptler.gameObject.GetComponent<GamerControl>().gamerStartSpeed = val;
		textSpeed.text = "Hız: " + sliderSpeed.value;
	}

	public void dropdownStyleValueChange(int value){
		scriptler.gameObject.GetComponent<MainControls>().setPartStylesIndex(value);
	}
	#endregion
	public void buttonPlayGame(){
		panelGameGameObject.SetActive(true);
		this.gameObject.SetActive(false);

		// The game panel is shown before newGamePlay runs.
		scriptler.gameObject.GetComponent<MainControls>().newGamePlay();
	}

	public void butonClisk(int index){
		// Only index 0 is handled; other indexes do nothing.
		if(index == 0 ) {
			panelGameGameObject.GetComponent<PanelGame>().panelCustomizeGameObject.SetActive(true);
			this.gameObject.SetActive(false);
		}
	}
}
