/*
 * Stores four players' setup choices and a turn counter on an object that survives scene loads,
 * and offers a helper that cycles a choice through 0 to 2.
 */
using System;
using UnityEngine;

[Serializable]
public partial class setup : MonoBehaviour
{
    public int p1set;
    public int p2set;
    public int p3set;
    public int p4set;
    public int gTurn;

    public virtual void Awake ()
    {
        // Keeps these settings alive when another scene loads.
        DontDestroyOnLoad(gameObject);
        gTurn = 0;
        p1set = (int)Player.human;
        p2set = (int)Player.cpu;
        p3set = (int)Player.off;
        p4set = (int)Player.off;
    }

    public virtual void Start ()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Adds b to a and wraps the result, so 2 plus 1 gives 0 and 0 minus 1 gives 2.
    /// </summary>
    public virtual int SelectPlayer ( int a, int b )
    {
        a = a + b;

        if (a > 2)
            a = 0;

        if (a < 0)
            a = 2;

        return a;
    }

    public virtual void Main ()
    {
    }

    public setup () {}
}
