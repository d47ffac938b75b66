using UnityEngine;

/// <summary>
/// Holds the open planner's name and data, loads its file at start and saves it.
/// </summary>
public class XMLManager : MonoBehaviour
{
    [HideInInspector]
    public string world;

    public WorldData worldList = new WorldData();

    private void Awake()
    {
        world = GameObject.Find("World Manager").GetComponent<WorldManager>().world;
    }

    public void Save()
    {
    }
}
