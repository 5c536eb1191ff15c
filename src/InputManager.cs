/*
 * Reads player input for the scene and turns it into level actions: single touches are raycast on
 * the touch layer and passed to onClick, and onDrag and onClick switch on the GameObject's name. A
 * shared static lock, counted in FixedUpdate steps, makes both handlers ignore input while
 * animations or scripted scenes run. Start also records the screen size, the world position of the
 * screen's bottom-left corner and a three-way aspect-ratio class, which places the button bar.
 * Clicks reach the Game, Gui and Sound singletons, often through Game.delay_do timers that make up
 * a level's scripted sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class InputManager : MonoBehaviour {
	public static InputManager instance;
	private Vector2 start_pt,end_pt;

	/// <summary>
	/// Remaining lock length in FixedUpdate steps, not seconds; lockScreen fills it and FixedUpdate
	/// counts it down by one per step.
	/// </summary>
	static float lockScreen_time;
	public static int screen_width,screen_height;
	private bool moved;
	private bool dirChange;
	private static GameObject input_obj;
	private float deltaPt_pre;
	private Ray ray;
	private RaycastHit hit;
	private Transform clickObj;
	private int touch_num_pre;
	private static LayerMask raycast_layer=-1;
	/// <summary>
	/// Stays true until the FixedUpdate after the counter reaches zero; onClick and onDrag return
	/// early while it is set.
	/// </summary>
	public static bool isLock=false;

	[HideInInspector]
	public static bool isIphone5;
	public static bool isIpad;
	public static bool isIpod;

	public static float lBound, dBound;

	void Start () {
		instance=this;
		input_obj = gameObject;
		screen_width=Screen.width;
		screen_height =Screen.height;
		// World coordinates of the viewport's bottom-left corner, taken from the main camera once
		// at start.
		lBound= Camera.main.ViewportToWorldPoint(Vector2.zero).x;
		dBound= Camera.main.ViewportToWorldPoint(Vector2.zero).y;

		Debug.Log ("xBound="+lBound);
		isIphone5=false;
		isIpod=false;
		isIpad=false;


		print ("screen_w="+screen_width+",screen_h="+screen_height);
		// Exactly one flag is set: a 1136x640 screen (1.775) sets isIphone5, 1024x768 (1.333) sets
		// isIpad, and 960x640 (1.5) falls through to isIpod.
		var aspect = (float)screen_width/screen_height;
		if (aspect > 1.7f) {
			isIphone5=true;
			print ("is iphone5:");
		}else if(aspect<1.4f){
			isIpad = true;
			print("is ipad");
		}else{
			isIpod=true;
			print("is ipod");
		}
		setUi();
	}
	/// <summary>
	/// Moves the playing button bar to y -107 or -53 for the two narrower classes; under isIphone5
	/// it keeps its scene position.
	/// </summary>
	void setUi(){
		var bts = GameObject.Find("Canvas/playing/bts");
		if(isIpad){
			bts.transform.localPosition=new Vector2(0,-107);
		}else if(isIpod){
			bts.transform.localPosition=new Vector2(0,-53);
		}
	}
	public static void setLayerMask(string name){
	}
	void getTouch(){
		// Only exactly one finger counts as a tap; any other count resets the tap state.
		int num = Input.touchCount;
		if(num==1){
			var touch = Input.touches[num-1]; 
			// touch_num_pre holds last step's touch count, so onClick fires once per touch-down, not
			// every step while the finger is held.
			if(num!=touch_num_pre){
				touch_num_pre=num;
				start_pt=touch.position;
				ray = Camera.main.ScreenPointToRay(start_pt);
				// Casts a 3D physics ray limited to the touch layer, so only objects with 3D
				// colliders on that layer receive onClick.
				if(Physics.Raycast(ray,out hit,Mathf.Infinity,1<<LayerMask.NameToLayer("touch"))){
					clickObj = hit.transform;
					onClick(clickObj.gameObject);
				}
			}
		}else if(touch_num_pre>=1){
			touch_num_pre=0;
			moved=false;
			deltaPt_pre=0;
			clickObj=null;
		}
	}
	void FixedUpdate () {
		// Input is ignored entirely while the counter is above zero.
		if (lockScreen_time > 0) {
			lockScreen_time--;
		} else {
			if(isLock){
				isLock=false;
			}
			// Touches are polled only on levels 6 and 3; on other levels onClick and onDrag must
			// be called from elsewhere.
			if(Game.levelNo==6 || Game.levelNo==3)
				getTouch();
			
		    if (Game.instance.test && Input.GetKeyDown (KeyCode.T)) {
				lockScreen (1);
				SceneManager.LoadScene (0);
				Debug.Log ("press T");
			}
			
		}

	}
	static  public void lockScreen(float time){
		// Converts seconds to steps at 0.02 s each, so lockScreen(2) gives 100 steps, and
		// lockScreen(1000) gives 50000 steps, far longer than any of the scripted sequences here.
		lockScreen_time=time/0.02f;
		isLock=true;
	}
	static public float getLockTime_second(){
		return lockScreen_time*0.02f;
	}
	public void onDrag(GameObject obj){
		if (isLock)
			return;
		switch (obj.name) {
		case "bt_l1":
			// Works only after the lau4_1 preference is 1, and only for one moving finger;
			// movements under 2 pixels are ignored.
			if(PlayerPrefs.GetInt("lau4_1",0)==1 && Input.touchCount==1){
				if(Input.GetTouch(0).phase == TouchPhase.Moved) {
					var g0 = Game.instance.player.getLevelObj("g0").transform;
					var g1 = Game.instance.player.getLevelObj("g1").transform;
					var water = Game.instance.player.getLevelObj ("water").transform;
					var dx = Input.GetTouch(0).deltaPosition.x;
					if(Mathf.Abs(dx)>=2){
						var dist = g1.position.x-g0.position.x;
						// Width grows and height shrinks with the gap, so their product stays
						// 6.7/2.6: a 2.6 gap gives scale 1 by about 2.58, a 4 gap about 1.54 by
						// 1.68.
						var scale_x= dist/2.6f;
						var scale_y = 6.7f/dist;
						water.localScale= new Vector3(scale_x,scale_y,1);
						var x = (g0.position.x+g1.position.x)*0.5f;
						water.position=new Vector2(x,-7.1f);
						// Dragging right closes the gap only while it is above 2, dragging left
						// widens it only while below 4.1, at 1/100 of the pixel delta per step;
						// the water is scaled from the gap before this move.
						if(dx>0 && dist>2)
							g0.Translate(dx/100,0,0);
						if(dx<0 && dist<4.1f)
							g0.Translate(dx/100,0,0);
					}
				}
			}
			break;

		}
		
	}
	
	public void onClick(GameObject obj){
		if (isLock)
			return;
		switch (obj.name) {

		case "tipBc":
			// The tip slides up for 1 s and is destroyed, with input locked for the same second.
			var time = 1f;
			obj.transform.DOLocalMoveY(1200,time).OnComplete(()=>{
				Destroy(obj);
			});
			lockScreen(time);
			break;
		case "ad":
			Game.instance.showVideoAd(1);
			obj.SetActive(false);
			break;
        case "bt_l0":
			       // The long lock keeps input off while the win is shown 1.5 s later and both
			       // level buttons are hidden.
			       lockScreen(1000);
			       Sound.instance.soundAt(55,0.5f,0);
			       Game.delay_do(()=>{
				       Game.instance.showWin();	
				       obj.SetActive(false);
				       Game.instance.cav.transform.FindChild("playing/bt1_l0").gameObject.SetActive(false);

			       },1.5f);
			break;

		case "bt_l3":
			var bt_text_l3 = obj.transform.GetComponent<TextMesh>();
			// Tapping toggles between two labels; the collider on wood is enabled only while the
			// second label shows.
			if(bt_text_l3.text=="别点我"){
				bt_text_l3.text="我是一只\n好草泥马";
				Game.instance.player.getLevelObj("wood").GetComponent<BoxCollider2D>().enabled=true;
				Game.delay_do(()=>{
					// One second after a switch to the second label, the smile reaction plays once
					// per install, guarded by the tap_l3 preference.
					if(PlayerPrefs.GetInt("tap_l3",0)==0){
						PlayerPrefs.SetInt("tap_l3",1);
						Game.instance.smile(58,1,0);
					}
				},1);
			}else{
				bt_text_l3.text="别点我";
				Game.instance.player.getLevelObj("wood").GetComponent<BoxCollider2D>().enabled=false;
			}
			break;
		

		case "url":
			Application.OpenURL(Game.instance.pic_url.text);
			break;

		case "m0_bt":
			lockScreen(2000);
			obj.SetActive(false);
			var player = Game.instance.player;


			var said4 = player.getLevelObj ("lau4").transform;
			Game.instance.showSaid (said4, false);
			// All later steps are timed from ss4, the speech length that getSaidTime returns for
			// lau4; the two sound cues at 3.5 s and 11.5 s are fixed instead.
			var ss4 = Game.instance.getSaidTime (said4, 7);

			Game.delay_do (()=>{
				Sound.instance.soundAt(19,0.5f,0);
			},3.5f);

			Game.delay_do (()=>{
				Sound.instance.soundAt(19,0.5f,0);
			},11.5f);

			// With ss4 = 5 as an example, m0 appears at 5 s, lau5 at 7 s, the car drives in to x
			// 8.6 from 11 s to 15 s, and lau6 starts at 17 s.
			float t = 2;
			var m0 = player.getLevelObj ("m0");
			Game.delay_do(()=>{
				Game.instance.showSaid(player.getLevelObj("lau5").transform,false);
			},ss4+t);
			Game.delay_do(()=>{
				m0.SetActive(true);
			},ss4);
			float car_time=6;
			var car = player.getLevelObj("car");
			Game.delay_do(()=>{
				car.SetActive(true);
				car.transform.DOMoveX(8.6f,4);
				Sound.instance.soundAt(6,0.5f,0);

			},ss4+car_time);


			var ss45 = ss4+12;
			var said6 = player.getLevelObj ("lau6").transform;
			Game.delay_do(()=>{
				Game.instance.showSaid(said6,false);
			},ss45);
			// ss6 is when lau6 has finished, which is when the car turns and drives to x 30 over 6
			// s and is then deactivated.
			var ss6 = ss45+Game.instance.getSaidTime(said6,-1);
			Game.delay_do(()=>{
				Sound.instance.soundAt(6,0.5f,0);
				car.GetComponent<SpriteRenderer>().flipX=false;
			},ss6);

			// Queued separately from the flip at the same time ss6; the flip only changes the
			// sprite, so the two need not run in order.
			Game.delay_do(()=>{
				car.transform.DOMoveX(car_time*5,car_time).OnComplete(()=>{
					car.SetActive(false);
				});
			},ss6);

			// At ss6+3 lau7 shows, at ss6+5 the coin scales in, and at ss6+9 it starts falling and
			// moving right while the car, inactive since about ss6+6, is shown again flipped and
			// driven to x -30.
			Game.delay_do(()=>{
				Game.instance.showSaid(player.getLevelObj("lau7").transform,false);
				Game.delay_do(()=>{
					var coin=player.getLevelObj("coin");
					coin.SetActive(true);
					coin.transform.DOScale(new Vector3(0.7f,0.7f,0.6f),2f).SetEase(Ease.OutQuint);
					Sound.instance.soundAt(4,0.5f,0);
					Game.delay_do(()=>{
						coin.GetComponent<Rigidbody2D>().velocity=new Vector2(1,0);
						coin.GetComponent<Rigidbody2D>().gravityScale=1;
						car.transform.DOKill();
						car.SetActive(true);
						car.GetComponent<SpriteRenderer>().flipX=true;
						car.transform.DOMoveX(-car_time*5,car_time);

					},4);
				},2);
			},ss6+3);
			// Renaming stops any later tap from matching this case, so the sequence can't be
			// started twice.
			obj.name="m0_";
			break;
		case "share":
			string imgPath = Application.streamingAssetsPath + "/shareImg.png";
			print("share img path="+imgPath);
			// The first share argument is 0 for Chinese and 1 for other languages, with the text,
			// image path and app URL from Gui.
			if(Game.lau == SystemLanguage.Chinese){
				SharePluginiOS.share(0, Gui.instance.getShare_text(),imgPath, Gui.instance.getAppUrl_str ());
			}else{
				SharePluginiOS.share(1, Gui.instance.getShare_text(),imgPath, Gui.instance.getAppUrl_str ());
			}
			lockScreen(1);
			break;
		
		case "redo":
			Gui.instance.hideEndInfo (true);
			break;
		case "reStart":
			// On level 5 the restart label decides: one value hides the panel without reloading
			// and shows the win after 1 s, any other clears speech, sets a_l5 to 700 and reloads.
			if (Game.levelNo == 5) {
					if (Game.instance.getRestartStr() == "举起中腿") {
						Gui.instance.hideEndInfo (false);
						Game.delay_do (() => {
							Game.instance.showWin ();
						}, 1);
					} else {
							Game.instance.cleanLau ();
							Game.instance.a_l5 = 700;
							Gui.instance.hideEndInfo (true);
					}
			} else {
					Game.instance.cleanLau ();
					Gui.instance.hideEndInfo (true);
			}
			break;
		case "next":
			// On level 4 the next level loads only once m2 is active; otherwise the button shows a
			// taunt for 2 s, then the level reloads and the label goes back.
			if(Game.levelNo==4){
				if(Game.instance.player.getLevelObj("m2").activeSelf){
					Game.instance.win_obj.SetActive(false);
					Game.instance.loadLevel(1);
				}else{
					lockScreen(2);
					obj.transform.GetChild(0).GetComponent<Text>().text="你以为换个马甲就不认得你了？想得美。。";
					Game.delay_do(()=>{
						Game.instance.win_obj.SetActive(false);
						obj.transform.GetChild(0).GetComponent<Text>().text="下一关";
						Game.instance.loadLevel(0);
						Sound.instance.soundAt(5,0.5f,0);
					}
					,2);
				}
			}else{
				Game.instance.win_obj.SetActive(false);
				Game.instance.loadLevel(1);
			}
			break;
		case "1":
		case "2":
		case "0":
			// The button's name is the index for Gui.toGamePage.
			Gui.instance.toGamePage(int.Parse(obj.name));

			lockScreen(1);
			break;

		case "start1":
			// Clearing all preferences resets every one-time flag used here, such as help, help1
			// and tap_l3, before the first scene is reloaded.
			PlayerPrefs.DeleteAll();
			SceneManager.LoadScene(0);

			lockScreen(1);
			break;
		case "rate":
			
			Gui.instance.toReview();
			
			lockScreen(1);
			break;
		case "gameCenter":
			GameCenter.instance.ShowLeaderboard();
			lockScreen(1);
			break;
	    case "f0":
			var hand0 = obj.transform.parent.FindChild("hand");
			// f0 turns the hand to face right (positive x) when it faces left or is hidden, and f1
			// mirrors hand and face to the left when the hand faces right, so a tap on the side
			// already shown does nothing.
			if(hand0.localScale.x<0 || !hand0.gameObject.activeSelf){
				hand0.gameObject.SetActive(true);
				hand0.localScale=new Vector2(0.2f,0.3f);
				obj.transform.parent.FindChild("face").localScale=new Vector2(0.5f,0.5f);
				Game.instance.showMy_();
				Sound.instance.soundAt(30,0.5f,0);
			}
			break;
		case "f1":
			var hand = obj.transform.parent.FindChild("hand");
			if(hand.localScale.x>0){
				hand.gameObject.SetActive(true);
				hand.localScale=new Vector2(-0.2f,0.3f);
				obj.transform.parent.FindChild("face").localScale=new Vector2(-0.5f,0.5f);
				Game.instance.showMy_();
				Sound.instance.soundAt(30,0.5f,1);

			}
			break;
		}
	}



}
