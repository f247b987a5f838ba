/*
 * Keeps one scene-level instance of the base event manager reachable through Instance; a later
 * copy removes only its own component in Awake.
 */
using ZennoVia;
using UnityEngine;

public class M_EventManager : EventManager
{
    /*
     --- VARIABLES ---
     */

    private static M_EventManager instance = null;

    public static M_EventManager Instance
    {
        get
        {
            return instance;
        }

        set
        {
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            DestroyImmediate(this);
        }
    }
};
