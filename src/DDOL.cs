/*
 * Keeps its GameObject alive across scene loads, set once in Awake.
 */
using UnityEngine;

public class DDOL : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
