/*
 * Drives the game's canvas UI: the first-run intro panel with its typed-out text, the end panel
 * that slides in and out, the share and start button groups, and store and share links. The other
 * scripts reach it through the static instance, which Start sets. Most panels are found by child
 * name under uiCanvas or endObj, or by tag, and are moved with DOTween or iTween. Level loading
 * and level checks go to the Game singleton, and InputManager's lockScreen blocks taps while
 * panels animate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Gui: MonoBehaviour
{

    long app_no = 0;//target app_no

    /// <summary>
    /// Set only in Start, so instance stays null until this component's Start has run.
    /// </summary>
    static Gui own;

    public static Gui instance
    {
        get
        {
            return own;
        }
    }


    public float h;
    bool shareShow;
    public GameObject endObj;
    public Text start_text;
    void Start()
    {
        own = this;
    }
    public GameObject uiCanvas;
    /// <summary>
    /// Looks up a child of uiCanvas by name or slash path, then returns its GameObject; a missing
    /// name makes FindChild return null, and reading gameObject from it throws.
    /// </summary>
    public GameObject getUiComponent(string name){
        return uiCanvas.transform.FindChild(name).gameObject;
    }
    void showHelp1(){
        // Shows the info1 hint unless the help1 preference is already 1, then bounces it to local
        // x 0 over 2 s.
        if(PlayerPrefs.GetInt("help1")==1)return;
        var info = getUiComponent("help").transform.FindChild("info1");
        info.gameObject.SetActive(true);
        info.DOLocalMoveX(0,2f).SetEase(Ease.OutBounce);
    }

    IEnumerator startStr(){
        var ss="“蠢蠢纸片大冒险”也没阻止你前来送死么？\n（这句话怎么这么熟）既然你这么有信心，\n好吧！蠢蠢决定跟你疯下去，跟你来一炮\n不是冒险的冒险。。。";
        var len = ss.Length;
        Debug.Log ("startStr len="+len);
        // Reveals two characters per step, 0.2 s apart, up to the whole string. For example, a
        // 60-character string takes 31 steps, about 6.2 s, before the title pops in.
        for(var i=0;i<=len;i+=2){
            start_text.text=ss.Substring(0,i);
            Sound.instance.soundAt(24,0.5f,0);
            yield return new WaitForSeconds(0.2f);
        }
        start_text.transform.parent.FindChild("title").DOScaleY(1,2f).SetEase(Ease.OutElastic);
        Sound.instance.soundAt(31,0.5f,0);
    }
    public void showStart(){
        // Outside test mode, the intro plays only while the help preference is still 0, and it is
        // set to 1 at once, so it plays a single time per install unless preferences are cleared.
        if(!Game.instance.test&& PlayerPrefs.GetInt("help",0)==0){
            PlayerPrefs.SetInt("help",1);
            var help = getUiComponent("help").transform.FindChild("info").gameObject;
            help.SetActive(true);
            StartCoroutine(startStr());
            // After 10 s the intro slides to x -1200 over 1 s and is destroyed when that tween
            // ends, while the typed text may still be running.
            Game.delay_do(()=>{
                help.transform.DOLocalMoveX(-1200,1).SetEase(Ease.Linear)
                .OnComplete(()=>{
                    GameObject.Destroy(help);
                });
            },10f);
        }
        // Runs whether or not the intro was shown.
        Game.instance.loadLevel(0);
    }
    public void showEndInfo(){
        endObj.SetActive(true);
        var adObj = endObj.transform.FindChild("ad").gameObject;
        // The ad button is visible only when an ad is ready at the moment the panel opens.
        if(Advertisement.IsReady()){
            adObj.SetActive(true);
        }else{
            adObj.SetActive(false);
        }
        // On level 6 the restart button gets a different label; hideEndInfo and the reStart click
        // use the same button.
        if(Game.levelNo==6)
        {
            Transform restart_bt = endObj.transform.FindChild("reStart");
            restart_bt.GetChild(0).GetComponent<Text>().text="重新对话";
        }
        endObj.transform.DOLocalMoveX(0,2f).SetEase(Ease.OutElastic);
        // Input is locked for the same 2 s as the slide-in tween, so buttons can't be tapped while
        // they move.
        InputManager.lockScreen(2f);
        var gameCenter_bt = endObj.transform.FindChild("gameCenter");
        var rate_bt = endObj.transform.FindChild("rate");
        var share_bt = endObj.transform.FindChild("share");
        // The rate button is moved to the panel centre, and the game-center and share buttons are
        // hidden every time.
        rate_bt.localPosition=Vector2.zero;
        gameCenter_bt.gameObject.SetActive(false);
        share_bt.gameObject.SetActive(false);

    }
    public void hideEndInfo(bool isRedo=true){
        // Slides the panel off to x 1200; with isRedo false only the panel leaves and no level is
        // loaded.
        endObj.transform.DOLocalMoveX(1200,1f);
        if(isRedo){
            Game.instance.loadLevel(0);
        }
    }

    public void showShare(){
        shareShow=true;
        GameObject share = GameObject.FindGameObjectWithTag("shareItems");
        iTween.MoveBy(share,iTween.Hash ("y",1.1f,"time",.5f,"easeType","linear","delay",0.0f));
    }

    public void hideShare(){
        // shareShow records that the group is up, so a hide without an earlier show doesn't move
        // it down a further 1.1.
        if(!shareShow)return;
        shareShow=false;
        GameObject share = GameObject.FindGameObjectWithTag("shareItems");
        iTween.MoveBy(share,iTween.Hash ("y",-1.1f,"time",.5f,"easeType","linear","delay",0.0f));
    }
   
    public void showStartBt(){
        // MoveTo uses absolute positions, so show (y -0.78) and hide (y -3.475) can be called in
        // any order without drifting.
        iTween.MoveTo(GameObject.FindWithTag("startBts"),iTween.Hash ("y",-0.78f,"x",0,"time",.5f,"easeType","linear","delay",0.5f));
    }
    public void hideStartBt(){
        iTween.MoveTo(GameObject.FindWithTag("startBts"),iTween.Hash ("y",-3.475f,"x",0.0f,"time",.5f,"easeType","linear","delay",0f));
    }
    public void showGameCenter(){
    }
    public void hideGameCenter(){
    }
    public string getAppUrl_str(){
        return ("https://itunes.apple.com/cn/app/id"+app_no+"?ls=1&mt=8");
    }
    public void toGamePage(int type){
        // type indexes this array, so only 0, 1 and 2 are valid; the InputManager buttons named
        // "0" to "2" pass their parsed names here.
        var apps = new string[]{"bz","bzAr2","bz4"};
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.daltetec."+apps[type]);

   
    }
    public void toReview(){
        Debug.Log ("toReview");
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.daltetec.bz3");

    }
    public string getShare_text(){
        // The Chinese text has no link, while every other language gets the app URL appended.
        if(Game.lau==SystemLanguage.Chinese){
            return("#蠢蠢穿越大冒险#，一个节操碎地无下限低Low游戏！");
        }
        return ("Help!The game is hang Dad,Who can help me:"+getAppUrl_str());
    }

    public void buttonDown(Transform button){
        // Scales down on each call with nothing shown restoring it, so two presses give 0.8 then
        // 0.64 of the original size.
        button.localScale *= 0.8f;
    }


}
