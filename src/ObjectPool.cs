/*
 * Recycles GameObjects kept in lists keyed by name. PullObject takes the oldest idle object of a
 * name, or clones the template of that name when none is idle. PushObject deactivates an object
 * and files it under its current name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out pooled copies of templates registered by name, and takes them back inactive.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool Instance;

    public GameObject[] Templates;

    Dictionary<string, List<GameObject>> IdleObjects = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    public GameObject PullObject(string name)
    {
        GameObject GO;
        if (IdleObjects.ContainsKey(name) && IdleObjects[name].Count > 0)
        {
            GO = IdleObjects[name][0];
            IdleObjects[name].RemoveAt(0);
        }
        else
        {
            GO = Instantiate(System.Array.Find(Templates, t => t.name == name));
            // Renamed from the clone's name so that PushObject files it with its template's name.
            GO.name = name;
        }
        GO.SetActive(true);
        return GO;
    }

    public void PushObject(GameObject GO)
    {
        GO.SetActive(false);
        if (!IdleObjects.ContainsKey(GO.name))
        {
            IdleObjects[GO.name] = new List<GameObject>();
        }
        IdleObjects[GO.name].Add(GO);
    }
}
