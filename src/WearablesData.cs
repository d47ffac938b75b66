/*
 * Serializable description of one wearable item: its name and icon, the scene objects and
 * materials it uses, and flags for what it hides and which slots it fills.
 */
using System;
using UnityEngine;

[Serializable] public class WearablesData
{
    public string name;
    public Sprite icon;
    /// <summary>
    /// LoadStats reads only name and baseObj; an item counts as equipped when baseObj is active by
    /// its own flag.
    /// </summary>
    public GameObject baseObj, idle, shoot, fIdle, fShoot, hairHat, fhairHat, ewpr, dumb;
    public bool canBeTextured;
    public Material colorSkin, colorEyebrows, skinOnly;
    [Header("What to remove")]
    public bool head, torso, topArm, botArm, legs, eyeball, pupils, underGarment;
    public bool removeEyebrows;
    [Header("Which slot it takes up")]
    public bool weapons, back, tail, bottom_Item, gloves, shirt, pants, tights, neck, shoes;
    public bool lens, hat, hair, beard, mask, nose, ears, earrings, eyebrows, glasses, teeth, familiar, body;
    [Header("EPWR")]
    public bool isEPWR;
    [Header("Gun?")]
    public bool gun;
    [Header("Diff Head")]
    public bool diffHead, hbHead, dumbHead;
    [Header("Hair Stuff")]
    public bool noRemove, legitHair;
    [Header("Mount")]
    public bool mount;
}
