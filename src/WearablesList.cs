/*
 * Serializable item catalogue split into one list per category; every list starts empty, so a new
 * instance has no null categories to iterate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable] public class WearablesList
{
    /// <summary>
    /// LoadStats scans the lists from hat through familiars in the order declared here, which fixes
    /// the order of names in the stats text.
    /// </summary>
    public List<WearablesData> hat = new List<WearablesData>();
    public List<WearablesData> pants = new List<WearablesData>();
    public List<WearablesData> shoes = new List<WearablesData>();
    public List<WearablesData> shirt = new List<WearablesData>();
    /// <summary>
    /// A name found in an earlier list is not repeated when LoadStats meets it again in a later
    /// one.
    /// </summary>
    public List<WearablesData> overalls = new List<WearablesData>();
    public List<WearablesData> gloves = new List<WearablesData>();
    public List<WearablesData> back = new List<WearablesData>();
    public List<WearablesData> backHand = new List<WearablesData>();
    public List<WearablesData> beard = new List<WearablesData>();
    public List<WearablesData> tights = new List<WearablesData>();
    public List<WearablesData> masks = new List<WearablesData>();
    public List<WearablesData> glasses = new List<WearablesData>();
    public List<WearablesData> contactLenses = new List<WearablesData>();
    public List<WearablesData> ears = new List<WearablesData>();
    public List<WearablesData> eyebrows = new List<WearablesData>();
    public List<WearablesData> neck = new List<WearablesData>();
    public List<WearablesData> hoodie = new List<WearablesData>();
    public List<WearablesData> epicPWR = new List<WearablesData>();
    public List<WearablesData> teeth = new List<WearablesData>();
    public List<WearablesData> tails = new List<WearablesData>();
    public List<WearablesData> weapons = new List<WearablesData>();
    public List<WearablesData> hairs = new List<WearablesData>();
    public List<WearablesData> familiars = new List<WearablesData>();
    public List<WearablesData> mount = new List<WearablesData>();
}
