/*
 * Offers a fuzzy name search over every wearable category of the Wearables database, showing up to
 * ten best matches as buttons that equip the chosen item. While the input field holds text, Update
 * reruns Search each frame. Search scores each item by edit-distance similarity, takes the top
 * ten, and rebuilds the buttons only when their names differ from those on screen. The current
 * list is the shared record of spawned buttons: Search, Update and EquipThis all destroy and clear
 * it together, and the grid is shown only while it is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class WearablesSearch : MonoBehaviour
{
    [SerializeField]
    private Wearables wearables;
    private WearablesList wearablesList;

    [SerializeField]
    private EquipHandle eh;

    [SerializeField]
    private TMP_InputField input;
    [SerializeField]
    private Transform searchGrid;
    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private List<GameObject> current = new List<GameObject>();

    void Start()
    {
        // Start caches the database list, so wearables must be assigned in the inspector before
        // play.
        wearablesList = wearables.wearablesDB;
    }

    void Update()
    {
        // Emptying the field hides the grid and destroys the buttons once; the Count check keeps
        // this from repeating on every later frame.
        if (input.text != "")
        {
            Search(input.text);
        }
        else if (current.Count > 0)
        {
            searchGrid.gameObject.SetActive(false);

            foreach (GameObject obj in current)
            {
                Destroy(obj);
            }
            current.Clear();
        }
    }

    /// <summary>
    /// Returns the Levenshtein edit distance between the strings, except that null or empty input
    /// yields 0 and equal strings yield their length; CalculateSimilarity screens out both cases
    /// before calling it.
    /// </summary>
    public static int Compute(string source, string target)
    {
        if ((source == null) || (target == null)) return 0;
        if ((source.Length == 0) || (target.Length == 0)) return 0;
        if (source == target) return source.Length;

        int sourceLength = source.Length;
        int targetLength = target.Length;

        if (sourceLength == 0)
            return targetLength;

        if (targetLength == 0)
            return sourceLength;

        int[,] distance = new int[sourceLength + 1, targetLength + 1];

        // Row and column zero hold 0..n, the cost of turning a prefix into the empty string by
        // deletions or insertions.
        for (int i = 0; i <= sourceLength; distance[i, 0] = i++)
            ;

        for (int j = 0; j <= targetLength; distance[0, j] = j++)
            ;

        for (int i = 1; i <= sourceLength; i++)
        {
            for (int j = 1; j <= targetLength; j++)
            {
                int cost = (target[j - 1] == source[i - 1]) ? 0 : 1;

                // Each cell takes the cheapest of a deletion, an insertion or a substitution (free
                // when the characters match); for "cap" and "hat" the final cell is 2.
                distance[i, j] = Math.Min(Math.Min(distance[i - 1, j] + 1, distance[i, j - 1] + 1), distance[i - 1, j - 1] + cost);
            }
        }
        return distance[sourceLength, targetLength];
    }

    private double CalculateSimilarity(string source, string target)
    {
        if ((source == null) || (target == null)) return 0.0;
        if ((source.Length == 0) || (target.Length == 0)) return 0.0;
        if (source == target) return 1.0;

        int stepsToSame = Compute(source, target);
        // Scales the distance by the longer length into 0..1: "hat" against "hats" has distance 1
        // and length 4, giving 0.75.
        return 1.0 - ((double)stepsToSame / Math.Max(source.Length, target.Length));
    }

    void Search(string text)
    {
        Dictionary<WearablesData, double> pairs = new Dictionary<WearablesData, double>();
        // Both the query and each name are lower-cased, so matching ignores case.
        text = text.ToLower();


        // Items are dictionary keys, so an item listed in two categories would make Add throw.
        foreach (WearablesData wd in wearablesList.hat) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.pants) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.shoes) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.shirt) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.overalls) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.gloves) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.back) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.backHand) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.beard) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.tights) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.masks) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.glasses) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.contactLenses) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.ears) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.eyebrows) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.neck) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.hoodie) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.epicPWR) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.teeth) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.tails) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.weapons) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.hairs) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.familiars) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }
        foreach (WearablesData wd in wearablesList.mount) { pairs.Add(wd, CalculateSimilarity(text, wd.name.ToLower())); }

        List<GameObject> shownButtons = new List<GameObject>(current);

        if (pairs.Count > 0)
        {
            var sorted = from pair in pairs orderby pair.Value descending select pair;

            // shownNames holds the names of the buttons on screen and topNames the names of the new
            // top ten, which are compared to decide whether to rebuild.
            List<string> shownNames = new List<string>();
            List<string> topNames = new List<string>();
            List<WearablesData> topItems = new List<WearablesData>();

            foreach (GameObject obj in shownButtons)
            {
                shownNames.Add(obj.name);
            }

            foreach (KeyValuePair<WearablesData, double> pair in sorted)
            {
                if (topNames.Count < 10)
                {
                    topNames.Add(pair.Key.name);
                    topItems.Add(pair.Key);
                }

            }

            // Reversing puts the tenth-best first, matching the order in which buttons are spawned
            // below, so an unchanged result compares equal and nothing is rebuilt.
            topNames.Reverse();

            // Comparison is by name only, so the buttons survive across frames while the top ten
            // is unchanged.
            bool match = CheckMatch(shownNames, topNames);

            if (!match)
            {
                // Destroy takes effect at the end of the frame, but current is cleared now so that
                // it tracks only the new buttons.
                foreach (GameObject obj in shownButtons)
                {
                    Destroy(obj);
                }
                current.Clear();

                topItems.Reverse();

                foreach (WearablesData wd in topItems)
                {
                    if (current.Count < 10)
                    {
                        // Buttons are parented under searchGrid in ascending similarity, so the
                        // best match is added last.
                        GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity, searchGrid);

                        obj.name = wd.name;
                        obj.GetComponentInChildren<TMP_Text>().text = wd.name;
                        // The foreach variable is fresh on each iteration, so each listener equips
                        // its own item.
                        obj.GetComponent<Button>().onClick.AddListener(() => EquipThis(wd));


                        current.Add(obj);
                    }
                }
            }
        }
            if (current.Count > 0)
            {
                searchGrid.gameObject.SetActive(true);
            }
            else
            {
                searchGrid.gameObject.SetActive(false);
            }

    }

    /// <summary>
    /// Equips the chosen item, then empties the field and removes the buttons here; Update then
    /// sees empty text with no buttons and does nothing more.
    /// </summary>
    private void EquipThis(WearablesData wd)
    {
        eh.EquipThis(wd);

        input.text = "";
        searchGrid.gameObject.SetActive(false);
        foreach (GameObject obj in current)
        {
            Destroy(obj);
        }
        current.Clear();
    }

    /// <summary>
    /// True only when both lists have the same length and the same name at each position.
    /// </summary>
    private bool CheckMatch(List<string> l1, List<string> l2)
    {
        //match
        if (l1.Count != l2.Count)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < l1.Count; i++)
            {
                if (l1[i] != l2[i])
                {
                    return false;
                }
            }
        }
        return true;
    }
}
