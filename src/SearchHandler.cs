/*
 * Ranks every slot name in the five inventories by edit distance to the lower-cased query, and
 * shows the ten closest as buttons under the results panel. Update redoes the ranking every frame,
 * but it rebuilds the buttons only when the ordered names change, and it hides the panel when the
 * field is empty. Clicking a result runs ChangeBlock here, which clears the query and the list,
 * while the button's SearchOnClick sets the selected item.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SearchHandler : MonoBehaviour
{
    [SerializeField]
    private TMP_InputField txt;

    [SerializeField]
    private Inventory invBlocks;

    [SerializeField]
    private Inventory invProps;

    [SerializeField]
    private Inventory invBackgrounds;

    [SerializeField]
    private Inventory invSpecials;

    [SerializeField]
    private Inventory invWires;

    [SerializeField]
    private Transform temp;

    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private BuildSystem system;

    [SerializeField]
    private BlockMenu bm;

    /// <summary>
    /// Result buttons in rank order; their object names are compared with each new ranking.
    /// </summary>
    private List<GameObject> current = new List<GameObject>();

    void Awake()
    {
    }

    //EWWWWWWWWWWW (fuzznametch algo please accept) - https://stackoverflow.com/questions/19165001/false-matches-with-fuzzy-string-matching
    public static int Compute(string s, string t)
    {
        int n = s.Length;
        int m = t.Length;
        // An empty side costs one insertion per character of the other, so Compute("", "ice") is
        // 3.
        if (n == 0) return m;
        if (m == 0) return n;

        // Only two rows of the edit table are kept, indexed by position in s; prev starts as 0..n,
        // the cost of deleting that many characters.
        int[] prev = new int[n + 1];
        int[] curr = new int[n + 1];

        for (int i = 0; i <= n; i++)
            prev[i] = i;

        for (int j = 1; j <= m; j++)
        {
            char tj = t[j - 1];
            curr[0] = j;

            for (int i = 1; i <= n; i++)
            {
                int cost = s[i - 1] == tj ? 0 : 1;
                // Takes the cheapest of an insertion, a deletion, or a match or substitution. "gr"
                // against "grass" ends at 3 (three insertions), and against "ice" it is also 3, so
                // a name containing the query can tie with an unrelated one.
                curr[i] = System.Math.Min(System.Math.Min(curr[i - 1] + 1, prev[i] + 1), prev[i - 1] + cost);
            }

            // The swap makes the finished row prev, which is why the result is read from prev[n].
            int[] temp = prev;
            prev = curr;
            curr = temp;
        }

        return prev[n];
    }

    void Update()
    {
        //Entende el codigo antes de juzgar unu.
        if (txt.text != "")
        {
            //bleegh
            Dictionary<InventorySlot, int> values = new Dictionary<InventorySlot, int>();
            string text = txt.text.ToLower();

            //I hate this
            foreach (InventorySlot slot in invBlocks.Container)
                values.Add(slot, Compute(text, slot.name.ToLower()));

            foreach (InventorySlot slot in invProps.Container)
                values.Add(slot, Compute(text, slot.name.ToLower()));

            foreach (InventorySlot slot in invBackgrounds.Container)
                values.Add(slot, Compute(text, slot.name.ToLower()));

            foreach (InventorySlot slot in invSpecials.Container)
                values.Add(slot, Compute(text, slot.name.ToLower()));

            foreach (InventorySlot slot in invWires.Container)
                values.Add(slot, Compute(text, slot.name.ToLower()));
            //Yes, even wires

            var currentCopy = new List<GameObject>(current);

            if (values.Count > 0)
            {
                var sorted = from pair in values
                             orderby pair.Value ascending
                             select pair;

                List<string> currentNames = new List<string>();
                List<string> newNames = new List<string>();
                List<InventorySlot> newKeys = new List<InventorySlot>();

                foreach (GameObject obj in currentCopy)
                    currentNames.Add(obj.name);

                foreach (var pair in sorted)
                {
                    if (newNames.Count < 10)
                    {
                        newNames.Add(pair.Key.name);
                        newKeys.Add(pair.Key);
                    }
                }

                // Skipping the rebuild when the ordered names match keeps the buttons from being
                // destroyed and recreated every frame while the query stays the same.
                if (!CheckMatch(currentNames, newNames))
                {
                    foreach (GameObject obj in currentCopy)
                        Destroy(obj);

                    current.Clear();

                    foreach (var slot in newKeys)
                    {
                        //This if is here because I can't set the list amount
                        if (current.Count < 10)
                        {
                            GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity, temp.transform);
                            obj.name = slot.name;
                            obj.GetComponentInChildren<TMP_Text>().text = slot.name;
                            // Each result gets two click listeners: this one, and the one
                            // SearchOnClick adds in its Start to set the item.
                            obj.GetComponent<Button>().onClick.AddListener(ChangeBlock);

                            SearchOnClick script = obj.GetComponent<SearchOnClick>();
                            // These are set right after instantiation, before any click can reach
                            // SearchOnClick.
                            script.bm = bm;
                            script.sys = system;
                            current.Add(obj);
                        }
                    }
                }
            }

            //YYYYYYYYYYYYYYYYYYYYEEETTTT
            if (current.Count > 0)
                temp.gameObject.SetActive(true);
            else
                temp.gameObject.SetActive(false);
        }
        else
        {
            // The panel is hidden and the buttons destroyed once; after that the list is empty and
            // this branch is skipped.
            if (current.Count > 0)
            {
                temp.gameObject.SetActive(false);

                foreach (GameObject obj in current)
                    Destroy(obj);

                current.Clear();
            }
        }
    }

    /// <summary>
    /// Emptying the field and the list here hides the panel on the same click; the next Update then
    /// sees an empty query with nothing left to remove.
    /// </summary>
    void ChangeBlock()
    {
        //AAAAAAAAAAAAAAAAAA
        txt.text = "";

        temp.gameObject.SetActive(false);

        foreach (GameObject obj in current)
            Destroy(obj);

        current.Clear();
    }

    /// <summary>
    /// Order matters: the same ten names in a new order count as different and trigger a rebuild.
    /// </summary>
    bool CheckMatch(List<string> l1, List<string> l2)
    {
        if (l1.Count != l2.Count)
        {
            return false;
        }

        for (int i = 0; i < l1.Count; i++)
        {
            if (l1[i] != l2[i])
            {
                return false;
            }
        }

        return true;
    }
}
