/*
 * Holds the item catalogue that WearablesButtons reads in its Start.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Wearables : MonoBehaviour
{
    public WearablesList wearablesDB;
}
