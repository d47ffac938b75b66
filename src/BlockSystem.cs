/*
 * Drives the look of one placed planner object. At start it picks a normal and an alternate
 * sprite, from Resources or, for names starting with "Custom", from saved image bytes. It also
 * sets which physics layers count as cover, adds glow children for two named objects and gathers
 * numbered animation frames. A coroutine then steps through those frames, while Update shows the
 * normal sprite when a collider on those layers sits one unit above and the alternate when none
 * does. Each swap replaces item with a fresh Items copy holding the shown sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockSystem : MonoBehaviour
{
    SpriteRenderer rend;
    [SerializeField] LayerMask blockLayer;
    /// <summary>
    /// ori is the normal sprite found by type and name, alt is the variant shown when uncovered,
    /// and current is the sprite restored when covered.
    /// </summary>
    Sprite ori;
    Sprite current;
    Sprite alt;
    public Items item;

    List<Sprite> animationSprites = new List<Sprite>();

    XMLManager manager;

    void Start()
    {
        manager = GameObject.Find("Save Manager").GetComponent<XMLManager>();
        alt = Resources.Load<Sprite>("Planner/Alt/" + name + " alt");
        ori = Resources.Load<Sprite>("Planner/" + item.type.ToString() + "/" + this.name);
        rend = GetComponent<SpriteRenderer>();
        current = rend.sprite;

        // An object saved while showing its alternate starts back on the normal sprite, and Update
        // picks the right look again on its next frame.
        if (current == alt && alt != null)
        {
            current = ori;
            rend.sprite = ori;
        }

        // Plain blocks count only other blocks as cover, while every other type also counts
        // specials and props.
        if (item.type == ItemType.Blocks)
        {
            blockLayer = LayerMask.GetMask("Blocks");
        }
        else
        {
            blockLayer = LayerMask.GetMask("Specials", "Blocks", "Props");
        }

        if (name == "Artificial Sun")
        {
            Sprite sunSprite = Resources.Load<Sprite>("Sun Glow");
            GameObject sunSrpiteObject = new GameObject("Sun Glow");
            sunSrpiteObject.transform.position = transform.position;
            SpriteRenderer sunGlowRenderer = sunSrpiteObject.AddComponent<SpriteRenderer>();
            sunGlowRenderer.sprite = sunSprite;
            sunSrpiteObject.transform.parent = this.transform;
            sunGlowRenderer.sortingOrder = 10;
        }

        if(name == "Oil Lantern")
        {
            Sprite sunSprite = Resources.Load<Sprite>("Lantern Glow");
            GameObject sunSrpiteObject = new GameObject("Lantern Glow");
            sunSrpiteObject.transform.position = transform.position;
            SpriteRenderer sunGlowRenderer = sunSrpiteObject.AddComponent<SpriteRenderer>();
            sunGlowRenderer.sprite = sunSprite;
            sunSrpiteObject.transform.parent = this.transform;
            sunGlowRenderer.sortingOrder = 10;

            sunGlowRenderer.color = new Color(1, 1, 1, 0.5f);

            // Lifts the lantern glow 0.2 units above the object's position.
            sunSrpiteObject.transform.position = new Vector3(sunSrpiteObject.transform.position.x, sunSrpiteObject.transform.position.y + 0.2f, sunSrpiteObject.transform.position.z);
        }

        // Custom sprites come from saved bytes matched by name, and if several entries match, the
        // last one wins.
        if (name.StartsWith("Custom"))
        {
            foreach (CustomData data in manager.worldList.custom)
            {
                if (data.name == name)
                {
                    SetSprite(data.normal, data.alt);
                }
            }
        }

        // Frames are named after the starting sprite plus a counter, read from 0 until the first
        // missing number; with files 0, 1 and 2 the list holds three frames and loading stops at
        // 3.
        bool cond = true;
        int i = 0;
        while (cond)
        {
            Sprite s = Resources.Load<Sprite>("Planner/Animations/" + current.name + " " + i);

            if (s != null)
            {
                animationSprites.Add(s);
                i++;
            }
            else
            {
                cond = false;
            }
        }

        StartCoroutine(doAnimation());
    }

    IEnumerator doAnimation()
    {
        // With no frames the loop never runs and the coroutine ends at once; otherwise it repeats
        // all frames forever, so three frames take 0.3 seconds per cycle.
        while (animationSprites.Count != 0)
        {
            for (int i = 0; i < animationSprites.Count; i++)
            {
                // The frames are of the normal look, so they wait while Update shows the alternate.
                if (rend.sprite != alt)
                {
                    rend.sprite = animationSprites[i];
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    private void Update()
    {
        // Objects without an alternate sprite never change their look.
        if(alt == null)
        {
            return;
        }

        // A zero direction makes this a point test one unit above the object, so a collider is hit
        // only when one on blockLayer covers that spot.
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 1), Vector2.zero, Mathf.Infinity, blockLayer);

        if(hit.collider != null)
        {
            // The early return keeps a new Items object from being created every frame while the
            // look is unchanged; an animation frame counts as the normal look.
            if(rend.sprite == current || animationSprites.Contains(rend.sprite))
            {
                return;
            }
            rend.sprite = current;
            // The old Items object is left unchanged, and the copy carries the shown sprite with
            // the same name, type and ZIndex.
            Items i = ScriptableObject.CreateInstance<Items>();
            i.sprite = current;
            i.name = item.name;
            i.type = item.type;
            i.ZIndex = item.ZIndex;
            item = i;
        }
        else
        {
            if(rend.sprite == alt)
            {
                return;
            }
            rend.sprite = alt;
            Items i = ScriptableObject.CreateInstance<Items>();
            i.sprite = alt;
            i.name = item.name;
            i.type = item.type;
            i.ZIndex = item.ZIndex;
            item = i;
        }
    }

    private void SetSprite(byte[] oriByte, byte[] altByte)
    {
        // The 2 by 2 size is only a start, because LoadImage resizes the texture to the decoded
        // image. The sprite is centred at 32 pixels per unit, so a 64-pixel-wide image spans two
        // units.
        Texture2D oriText = new Texture2D(2, 2, TextureFormat.BGRA32, false);
        oriText.LoadImage(oriByte);
        oriText.filterMode = FilterMode.Point;
        ori = Sprite.Create(oriText, new Rect(0, 0, oriText.width, oriText.height), new Vector2(0.5f, 0.5f), 32);
        ori.name = name;

        // Without alternate bytes, alt keeps whatever Start loaded from Resources.
        if (altByte != null && altByte.Length > 0)
        {
            Texture2D altText = new Texture2D(2, 2, TextureFormat.BGRA32, false);
            altText.LoadImage(altByte);
            altText.filterMode = FilterMode.Point;
            alt = Sprite.Create(altText, new Rect(0, 0, altText.width, altText.height), new Vector2(0.5f, 0.5f), 32);
            alt.name = name + "alt";
        }
    }
}
