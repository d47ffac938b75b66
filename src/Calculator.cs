/*
 * Declares the fish icon objects that Update shows, hides, scales and mirrors by width.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class Calculator : MonoBehaviour
{
    [SerializeField] List<GameObject> fishIcons;
}
