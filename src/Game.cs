using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The scene's main object: loads levels into the player, shows the win panel, the speech lines and the
/// smile face, and runs delayed actions. instance is set in Start.
/// </summary>
public class Game : MonoBehaviour {
	public static Game instance;
	public static int levelNo;
	public static SystemLanguage lau;
	public enum States { playing, end }
	public static States state;
	public bool test;
	public Player player;
	public GameObject cav;
	public GameObject win_obj;
	public Text pic_url;
	public GameObject[] levels;
	public int a_l5 = 700;
	List<Transform> saids = new List<Transform>();

	void Start () {
		instance = this;
		lau = Application.systemLanguage;
	}
	public static void delay_do(System.Action act, float time){
		instance.StartCoroutine(delay(act, time));
	}
	static IEnumerator delay(System.Action act, float time){
		yield return new WaitForSeconds(time);
		act();
	}
	public void loadLevel(int step){
		// 0 replays the level, 1 goes on; after the last level comes the first.
		levelNo = (levelNo + step) % levels.Length;
		if(player.level)
			Destroy(player.level);
		player.level = Instantiate(levels[levelNo]);
		player.level.SetActive(true);
		state = States.playing;
	}
	public void showWin(){
		state = States.end;
		win_obj.SetActive(true);
		InputManager.lockScreen(1);
	}
	public void showVideoAd(int step){
		Advertisement.Show("rewardedVideo", new ShowOptions{ resultCallback = result => {
			if(result == ShowResult.Finished){
				Gui.instance.hideEndInfo(false);
				loadLevel(step);
			}
		}});
	}
	public void showSaid(Transform said, bool hide){
		// The pref name_levelNo tells later scripts that the line was said in that level.
		said.gameObject.SetActive(true);
		saids.Add(said);
		PlayerPrefs.SetInt(said.name + "_" + levelNo, 1);
		if(hide)
			delay_do(()=>said.gameObject.SetActive(false), getSaidTime(said, 0));
	}
	public float getSaidTime(Transform said, float add){
		// 0.1 s a character, the pace of Gui.startStr.
		return said.GetComponent<TextMesh>().text.Length * 0.1f + add;
	}
	public void cleanLau(){
		foreach(var said in saids)
			if(said)
				said.gameObject.SetActive(false);
		saids.Clear();
	}
	public string getRestartStr(){
		return Gui.instance.endObj.transform.FindChild("reStart").GetChild(0).GetComponent<Text>().text;
	}
	public void smile(int index, float vol, int source){
		var face = cav.transform.FindChild("smile").gameObject;
		face.SetActive(true);
		delay_do(()=>face.SetActive(false), 2);
		Sound.instance.soundAt(index, vol, source);
	}
	public void showMy_(){
		showSaid(player.getLevelObj("my_").transform, true);
	}
}
