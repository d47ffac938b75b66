/*
 * Builds the custom-slot list under customHolder and decides how many slots are unlocked. Loader
 * clears the holder and creates a filled slot for each saved CustomData entry. It then scans a
 * per-user folder for "Custom" PNGs to create import slots, and ends with a blank slot while space
 * remains. The slot limit comes from the platform, the license result in which, and the stored
 * purchase value. On mobile, AdsSlotChecker spends the watched-ad count against unlock tiers and
 * creates one locked placeholder. Slots call back here for ads, purchases, renumbering (Reload)
 * and rebuilding (Loader).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;


public class CustomLogic : MonoBehaviour
{
    public XMLManager manager;
    public GameObject slotPrefab;
    public Transform customHolder;
    public TMP_Text notice;
    [Header("Buy Animation")]
    public Transform canvas;
    public GameObject prefab;
    /// <summary>
    /// Running 1-based slot number during a Loader pass. AdsSlotChecker also reads it to name its
    /// placeholder.
    /// </summary>
    private int counter;
    /// <summary>
    /// Limits each Loader pass to one ads placeholder.
    /// </summary>
    bool adsSpawnedAlready;
    /// <summary>
    /// Working copy of the watched-ad count. It is reloaded each pass and reduced as tiers are
    /// used.
    /// </summary>
    int adsCount;
    private int count;
    /// <summary>
    /// License level from Check: 0 means none, and 1 or 2 raise the desktop slot limit.
    /// </summary>
    private int which = 0;
    /// <summary>
    /// Tiers used in the current pass. Indexes 0 to 4 stand for 3, 5, 10, 15 and 20 ads.
    /// </summary>
    private bool[] adsCountCheck = new bool[5];
    public List<GameObject> proOnlyShapes;
    private string placementId = "Custom";

    /// <summary>
    /// With a stored key, the slot list is built after the license reply arrives. Without one, it
    /// is built right away.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("key"))
        {
            StartCoroutine(Check(PlayerPrefs.GetString("key")));
        }
        else
        {
            Loader();
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            IronSource.Agent.loadInterstitial();
            // The rewarded-ad event adds to the saved ad count and rebuilds the slots.
            IronSourceRewardedVideoEvents.onAdRewardedEvent += RewardedVideoOnAdRewardedEvent;
        }

    }

    /// <summary>
    /// Posts the Checker.GetMacAddress value and the stored key. A network or protocol error sets
    /// which to 0. A body of exactly "1" or "2" sets which to that value and shows the pro-only
    /// shapes for 2. "101", "102" and any other body set 0 and hide them. Every path ends with
    /// Loader.
    /// </summary>
    IEnumerator Check(string key)
    {
        WWWForm t_wwwForm = new WWWForm();

        t_wwwForm.AddField("mac", Checker.GetMacAddress());
        t_wwwForm.AddField("code", key);

        UnityWebRequest www = UnityWebRequest.Post("https://license-server.example/data/check", t_wwwForm);

        yield return www.SendWebRequest();

        if(www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
        {
            which = 0;
            Loader();
        }
        else
        {
            string t_s = www.downloadHandler.text;

            if(t_s == "1" || t_s == "2" || t_s == "101" || t_s == "102")
            {
                int r_i = Int32.Parse(t_s);

                if(r_i == 1 || r_i == 2)
                {
                    which = r_i;

                    if (r_i == 2)
                    {
                        foreach(GameObject i_go in proOnlyShapes)
                        {
                            i_go.SetActive(true);
                        }
                    }
                    else
                    {
                        foreach (GameObject i_go in proOnlyShapes)
                        {
                            i_go.SetActive(false);
                        }
                    }

                    Loader();
                }
                else
                {
                    which = 0;

                    foreach (GameObject i_go in proOnlyShapes)
                    {
                        i_go.SetActive(false);
                    }

                    Loader();
                }
            }
            else
            {
                which = 0;

                foreach (GameObject i_go in proOnlyShapes)
                {
                    i_go.SetActive(false);
                }

                Loader();
            }



        }
    }

    /// <summary>
    /// Works out the data folder only for the notice text. Loader repeats the same folder logic for
    /// its own scan.
    /// </summary>
    private void Start()
    {
        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/PW Tools Data/Custom");

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Keeps the part of the persistent data path before the first "Android".
            int index = Application.persistentDataPath.IndexOf("Android", StringComparison.Ordinal);
            string result = Application.persistentDataPath.Substring(0, index);

            dir = result + "/PW Tools Data/Custom";
        }

        // On mobile the list is built here, and again in AdsCountHandle. Each Loader call destroys
        // the previous slots first.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Loader();
            AdsCountHandle();
        }
        
        // One stored purchase value shows the pro-only shapes. Check's reply, which arrives later,
        // can set them again.
        if(PlayerPrefs.GetString("Purchase") == "8swNmDOFFO")
        {
            foreach (GameObject i_go in proOnlyShapes)
            {
                i_go.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject i_go in proOnlyShapes)
            {
                i_go.SetActive(false);
            }
        }

        notice.text = "For more information: Please check the readme.txt in \n" + dir + "/readme.txt";
    }

    /// <summary>
    /// Refreshes after the saved ad count changes by rebuilding the slots, which rereads
    /// adsWatched.
    /// </summary>
    public void AdsCountHandle()
    {
        count = manager.worldList.adsWatched;
        Loader();
    }

    /// <summary>
    /// Rebuilds all slots from scratch. It can be called any number of times, because it first
    /// destroys what the last call created.
    /// </summary>
    public void Loader()
    {
        // The first element is customHolder itself, and the "Notice" child is kept. Destroy takes
        // effect at the end of the frame, so the old slots still exist while the new ones are
        // added.
        Transform[] customBlocks = customHolder.GetComponentsInChildren<Transform>();
        bool t_bool = false;

        foreach(Transform i_transform in customBlocks)
        {
            if(t_bool == false)
            {
                t_bool = true;
            }
            else
            {
                if(i_transform.gameObject.name != "Notice")
                {
                    Destroy(i_transform.gameObject);
                }
            }
        }

        // Resets the per-pass ad state so tiers and the placeholder are worked out again from the
        // full count.
        adsSpawnedAlready = false;

        adsCountCheck = new bool[5];

        counter = 0;
        // Mobile starts at 5 slots. Desktop uses 2, 10 or 50 depending on which, and any which
        // other than 0 or 1 gives 50. The stored purchase value then overrides on every platform:
        // one value gives 10 and another gives 50.
        int adsAmount = 5;

        //Ads or Iap Slot
        if (!(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
        {
            adsAmount = 2;

            if(which == 0)
            {
                adsAmount = 2;
            }
            else if(which == 1)
            {
                adsAmount = 10;
            }
            else
            {
                adsAmount = 50;
            }
        }

        string productID = PlayerPrefs.GetString("Purchase");

        if (productID == "F3yl0LTNHi")
        {
            adsAmount = 10;
        }
        else if (productID == "8swNmDOFFO")
        {
            adsAmount = 50;
        }

        // Each saved entry gets a filled slot numbered 1 to n, with its name taken from the data.
        // Reload keeps those names as Custom1 to Customn.
        foreach (CustomData i_cd in manager.worldList.custom)
        {
            counter++;

            GameObject t_go = Instantiate(slotPrefab, customHolder);
            CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
            t_go.name = i_cd.name;

            t_cb.layer = i_cd.type;

            t_cb.normalByte = i_cd.normal;
            t_cb.altByte = i_cd.alt;
            t_cb.slotNum = counter;

            t_cb.fromData = true;
        }

        /*Byte*/
        bool t_empty = false;
        adsCount = manager.worldList.adsWatched;

        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/PW Tools Data/Custom");

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            int index = Application.persistentDataPath.IndexOf("Android", StringComparison.Ordinal);
            string result = Application.persistentDataPath.Substring(0, index);

            dir = result + "/PW Tools Data/Custom";
        }

        // Only files named "Custom*" and not ending in "alt" count, and each one advances counter.
        // Example on desktop with limit 2, one saved entry, and files Custom1.png and Custom2.png:
        // the saved slot is 1, the first file becomes slot 2, and the second file reaches 3, which
        // is over the limit, so one empty locked slot 3 is made.
        if (Directory.Exists(dir))
        {
            var files = Directory.GetFiles(dir, "*.png");
            bool t_boolASE = false;

            foreach (var file in files)
            {
                string t_fn = Path.GetFileNameWithoutExtension(file);

                if(t_fn.StartsWith("Custom") && !t_fn.EndsWith("alt"))
                {
                    t_boolASE = true;

                    counter++;
                    
                    // The slot is named by its position, not by the file name.
                    if(counter <= adsAmount)
                    {
                        if(AdsSlotChecker(counter, adsAmount))
                        {
                            GameObject t_go = Instantiate(slotPrefab, customHolder);
                            CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                            t_cb.gameObject.name = "Custom" + counter.ToString();
                            t_cb.slotNum = counter;

                            byte[] t_normal = new byte[0];
                            byte[] t_alt = new byte[0];

                            t_normal = ConvertImageToByteArray(file);

                            Texture2D t_2D = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                            t_2D.LoadImage(t_normal);

                            // Textures are decoded only to check the size. An image that isn't
                            // 32x32 destroys the new slot and rolls counter back, so the next file
                            // reuses the number.
                            if (t_2D.width == 32 && t_2D.height == 32)
                            {
                                t_cb.dir.Add(file);

                                t_cb.normalByte = t_normal;

                                // The alternate must be named after the main file plus "alt". If
                                // it isn't 32x32, its bytes are emptied but the main image is
                                // kept.
                                if (File.Exists(dir + "/" + t_fn + "alt.png"))
                                {
                                    t_alt = ConvertImageToByteArray(dir + "/" + t_fn + "alt.png");
                                    Texture2D t_A2D = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                                    t_A2D.LoadImage(t_alt);

                                    if (t_A2D.width == 32 && t_A2D.height == 32)
                                    {
                                        t_cb.dir.Add(dir + "/" + t_fn + "alt.png");
                                    }
                                    else
                                    {
                                        t_alt = new byte[0];
                                    }

                                    Destroy(t_A2D);
                                }

                                t_cb.altByte = t_alt;
                            }
                            else
                            {
                                Destroy(t_go);

                                counter--;
                            }

                            Destroy(t_2D);
                        }
                        else
                        {
                            counter--;
                        }
                    }
                    else
                    {
                        // Only one locked placeholder is made once the limit is passed, however
                        // many extra files there are.
                        if(t_empty == false)
                        {
                            t_empty = true;

                            GameObject t_go = Instantiate(slotPrefab, customHolder);
                            CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                            t_cb.gameObject.name = "Custom" + counter.ToString();
                            t_cb.slotNum = counter;

                            t_cb.empty = true;
                        }
                    }
                }
            }

            // A folder with no matching files still gets one blank slot while within the limit.
            if(t_boolASE == false)
            {
                counter += 1;

                if (counter <= adsAmount)
                {
                    if (AdsSlotChecker(counter, adsAmount))
                    {
                        GameObject t_go = Instantiate(slotPrefab, customHolder);
                        CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                        t_cb.gameObject.name = "Custom" + counter.ToString();
                        t_cb.slotNum = counter;
                    }
                }
            }
        }

        // Adds a trailing blank slot for the next import while counter is still within the limit.
        // With no folder, counter is 0 on desktop, so this gives slot 1.
        if (AdsSlotChecker(counter, adsAmount))
        {
            counter += 1;

            GameObject t_go = Instantiate(slotPrefab, customHolder);
            CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
            t_cb.gameObject.name = "Custom" + counter.ToString();
            t_cb.slotNum = counter;
        }
    }

    /// <summary>
    /// Decides whether slot number count may exist under limit slot. On desktop this is just count
    /// ≤ slot. On mobile at the base limit of 5, each call uses the smallest affordable unused
    /// tier. If none is affordable, it creates one locked placeholder showing the next tier's cost
    /// and returns false.
    /// </summary>
    private bool AdsSlotChecker(int count, int slot)
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (slot >= count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            Debug.Log("SPAWN");

            // A limit other than 5 comes from a purchase, and then every slot is allowed.
            if(slot == 5)
            {
                if (count <= 5)
                {
                    // Example: with 8 watched ads, the first call uses tier 3 (5 left), the second
                    // uses tier 5 (0 left), and the third makes a placeholder needing 10 with
                    // adsDone 0.
                    if (adsCount >= 3 && adsCountCheck[0] == false) //3
                    {
                        adsCount -= 3;
                        adsCountCheck[0] = true;
                        return true;
                    }
                    else if (adsCount >= 5 && adsCountCheck[1] == false) //5
                    {
                        adsCount -= 5;
                        adsCountCheck[1] = true;
                        return true;
                    }
                    else if (adsCount >= 10 && adsCountCheck[2] == false) //10
                    {
                        adsCount -= 10;
                        adsCountCheck[2] = true;
                        return true;
                    }
                    else if (adsCount >= 15 && adsCountCheck[3] == false) //15
                    {
                        adsCount -= 15;
                        adsCountCheck[3] = true;
                        return true;
                    }
                    else if (adsCount >= 20 && adsCountCheck[4] == false) //20
                    {
                        adsCount -= 20;
                        adsCountCheck[4] = true;
                        return true;
                    }
                    else
                    {
                        if (adsCountCheck[0] == false)
                        {
                            if (adsSpawnedAlready == false)
                            {
                                adsSpawnedAlready = true;

                                GameObject t_go = Instantiate(slotPrefab, customHolder);
                                CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                                t_cb.gameObject.name = "Custom" + counter.ToString();
                                t_cb.slotNum = counter;
                                t_cb.empty = true;

                                t_cb.adsAmount = 3;
                                t_cb.adsDone = adsCount;
                            }

                            return false;
                        }
                        else if (adsCountCheck[1] == false)
                        {
                            if (adsSpawnedAlready == false)
                            {
                                adsSpawnedAlready = true;

                                GameObject t_go = Instantiate(slotPrefab, customHolder);
                                CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                                t_cb.gameObject.name = "Custom" + counter.ToString();
                                t_cb.slotNum = counter;
                                t_cb.empty = true;

                                t_cb.adsAmount = 5;
                                t_cb.adsDone = adsCount;
                            }

                            return false;
                        }
                        else if (adsCountCheck[2] == false)
                        {
                            if (adsSpawnedAlready == false)
                            {
                                adsSpawnedAlready = true;

                                GameObject t_go = Instantiate(slotPrefab, customHolder);
                                CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                                t_cb.gameObject.name = "Custom" + counter.ToString();
                                t_cb.slotNum = counter;
                                t_cb.empty = true;

                                t_cb.adsAmount = 10;
                                t_cb.adsDone = adsCount;
                            }

                            return false;
                        }
                        else if (adsCountCheck[3] == false)
                        {
                            if (adsSpawnedAlready == false)
                            {
                                adsSpawnedAlready = true;

                                GameObject t_go = Instantiate(slotPrefab, customHolder);
                                CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                                t_cb.gameObject.name = "Custom" + counter.ToString();
                                t_cb.slotNum = counter;
                                t_cb.empty = true;

                                t_cb.adsAmount = 15;
                                t_cb.adsDone = adsCount;
                            }

                            return false;
                        }
                        else if (adsCountCheck[4] == false)
                        {
                            if (adsSpawnedAlready == false)
                            {
                                adsSpawnedAlready = true;

                                GameObject t_go = Instantiate(slotPrefab, customHolder);
                                CustomBlocks t_cb = t_go.GetComponent<CustomBlocks>();
                                t_cb.gameObject.name = "Custom" + counter.ToString();
                                t_cb.slotNum = counter;
                                t_cb.empty = true;

                                t_cb.adsAmount = 20;
                                t_cb.adsDone = adsCount;
                            }

                            return false;
                        }

                        // All five tiers are already used, so the slot is allowed.
                        return true;
                    }
                }
                else
                {
                    // Above slot 5 on mobile without a purchase, no slot is allowed.
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Rewrites saved entry names so the nth entry is Customn. Returns the 1-based position of the
    /// first renamed entry, or 0 if every name already matched, which tells Rename where to start.
    /// </summary>
    public int Reload()
    {
        int count = 0;
        int at = 0;
        bool t_bool = false;

        foreach (CustomData cd in manager.worldList.custom)
        {
            count++;

            if (cd.name != "Custom" + count.ToString())
            {
                if (t_bool == false)
                {
                    t_bool = true;
                    at = count;
                }

                cd.name = "Custom" + count.ToString();
            }
        }

        return at;
    }

    /// <summary>
    /// Reads the whole file into an array sized to the stream length. FileMode.Open throws if the
    /// file is missing, which is why callers check for existence or use GetFiles.
    /// </summary>
    public static byte[] ConvertImageToByteArray(string imagePath)
    {
        byte[] imageBytes = null;
        using (BinaryReader reader = new BinaryReader(new FileStream(imagePath, FileMode.Open, FileAccess.Read)))
        {
            imageBytes = new byte[reader.BaseStream.Length];
            for (int i = 0; i < reader.BaseStream.Length; i++)
            {
                imageBytes[i] = reader.ReadByte();
            }
        }

        return imageBytes;
    }

    /// <summary>
    /// Only does something on Android. When no rewarded ad can be shown, a temporary notice appears
    /// instead. A granted reward arrives later through RewardedVideoOnAdRewardedEvent.
    /// </summary>
    public void WatchAdsClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (IronSource.Agent.isRewardedVideoAvailable() && !IronSource.Agent.isRewardedVideoPlacementCapped(placementId))
            {
                IronSource.Agent.showRewardedVideo(placementId);
            }
            else
            {
                // The notice prefab needs a TMP_Text on its root and an Image child that holds
                // another TMP_Text.
                GameObject t_go = Instantiate(prefab, Vector3.zero, Quaternion.identity, canvas);

                TMP_Text text = t_go.GetComponent<TMP_Text>();
                TMP_Text textButton = t_go.GetComponentInChildren<Image>().GetComponentInChildren<TMP_Text>();

                text.text = "Ads can't be loaded at this time.";
                textButton.text = "Ads can't be loaded at this time.";

                StartCoroutine(DestroyObject(t_go));
            }
        }
    }

    public void BuyNowClick(UnityEngine.Purchasing.Product product)
    {
        GameObject t_go = Instantiate(prefab, Vector3.zero, Quaternion.identity, canvas);

        TMP_Text text = t_go.GetComponent<TMP_Text>();
        TMP_Text textButton = t_go.GetComponentInChildren<Image>().GetComponentInChildren<TMP_Text>();

        text.text = "Thank you for purchasing the pro pack!!!!";
        textButton.text = "Thank you for purchasing the pro pack!!!!";

        StartCoroutine(DestroyObject(t_go));

        // Stores the purchase value that Loader maps to 50 slots and Start uses to show the
        // pro-only shapes. The slot list is not rebuilt here.
        PlayerPrefs.SetString("Purchase", "8swNmDOFFO");
    }

    public void Failed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason purchaseFailureReason)
    {
        GameObject t_go = Instantiate(prefab, Vector3.zero, Quaternion.identity, canvas);

        TMP_Text text = t_go.GetComponent<TMP_Text>();
        TMP_Text textButton = t_go.GetComponentInChildren<Image>().GetComponentInChildren<TMP_Text>();

        text.text = "Purchase failed!!";
        textButton.text = "Purchase failed!!";

        textButton.color = new Color(1, 0, 0);

        StartCoroutine(DestroyObject(t_go));
    }

    private IEnumerator DestroyObject(GameObject obj)
    {
        // Notices stay on screen for 1.5 seconds.
        yield return new WaitForSeconds(1.5f);

        Destroy(obj);
    }

    private void RewardedVideoOnAdRewardedEvent(IronSourcePlacement placement, IronSourceAdInfo adInfo)
    {
        // Changes the saved world data directly, then rebuilds the slots so a tier that is now
        // affordable unlocks.
        manager.worldList.adsWatched += 1;
        AdsCountHandle();
    }

}
