/*
 * Makes a game object react to 2D trigger contacts according to the current level number, using
 * DOTween for motion. On level 1 it dissolves on touching water. On level 3 it patrols between two
 * markers named p0 and p1, renaming them so that only the marker ahead can fire.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class Prop : MonoBehaviour
{
    static Dictionary<string, int> idDic;
    void Start()
    {
    }

    private static Dictionary<string, int> apple = new Dictionary<string, int>()
    {
        { "target2", 1 }
    };
    private static Dictionary<string, int> drill_apple = new Dictionary<string, int>()
    {

    };

    /// <summary>
    /// Contacts are ignored once the game has reached its end state, and levels other than 1 and 3
    /// do nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D obj)
    {
        if (Game.state == Game.States.end)
        {
            return;
        }
        switch (Game.levelNo)
        {
            case 1:
                switch (obj.gameObject.name)
                {
                    case "water":
                        // Shrinks the object to zero over one second and removes it only when that
                        // tween completes.
                        this.transform.DOScale(Vector3.zero, 1).OnComplete(() =>
                        {
                            Destroy(gameObject);
                        });
                        Sound.instance.soundAt(9, 0.5f);
                        this.transform.GetComponent<BoxCollider2D>().enabled = false;
                        break;
                  
                }
                break;
           
            case 3:
                switch (obj.name)
                {
                    case "p1":
                        if (this.transform.eulerAngles.z == 0)
                        {
                            transform.localScale = new Vector2(2, 2);
                            // Killing the running tweens stops the previous leg, so two moves do
                            // not fight over the position.
                            this.transform.DOKill();
                            this.transform.DOMoveX(-5.5F, 5).SetEase(Ease.Linear);
                            // Restoring the other marker's name lets it trigger again, and the "_"
                            // suffix on the touched marker stops it from firing twice. For
                            // example, after hitting p1 the object heads to x -5.5, and only p0
                            // can trigger next.
                            Game.instance.player.getLevelObj("p0_").name = "p0";
                            obj.name += "_";
                        }
                        break;
                    case "p0":
                        if (this.transform.eulerAngles.z == 0)
                        {
                            // The negative x scale mirrors the object, so it faces the opposite
                            // way from the p1 case.
                            transform.localScale = new Vector2(-2, 2);
                            this.transform.DOKill();
                            this.transform.DOMoveX(8.5F, 5).SetEase(Ease.Linear);
                            GameObject p1_ = Game.instance.player.getLevelObj("p1_");
                            if (p1_)
                            {
                                p1_.name = "p1";
                            }
                            obj.name += "_";
                        }
                        break;
                }
               
                break;
           
        }
    }

    void delay_do()
    {
        Destroy(gameObject);
    }
}
