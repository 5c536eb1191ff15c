/*
 * Keeps a static reference to the last Share component started; instance is null until Start runs.
 */
using UnityEngine;
using DG.Tweening;

public class Share : MonoBehaviour
{
    static Share own;
    
	void Start()
    {
        own = this;
    }

    public static Share instance
    {
        get
        {
            return own;
        }
    }
}
