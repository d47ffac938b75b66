/*
 * Dresses a sprite figure from WearablesData items. EquipThis takes one item per call; each slot
 * block whose flag the item sets toggles the item into or out of a slot field and picks pose
 * children such as idle, shoot or dumb. A refresh chain then rebuilds the figure: PartsRemover,
 * starting from BaseParts, picks the visible body pieces, BaseChanger picks one base object,
 * EPWRWeaponChanger picks the weapon's object, and ColorChanger assigns the materials.
 * UnequipCheck clears an item from every slot and runs the same chain. The female flag selects the
 * body set, and breakMe switches to untracked equipping.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EquipHandle : MonoBehaviour
{
    /// <summary>
    /// Current item of each slot, or null when the slot is empty. An item whose data sets several
    /// slot flags is stored in several of these fields at once. UnequipCheck compares by reference
    /// against all of them, so such an item leaves every slot together. The same-item tests in
    /// EquipThis also compare references, so two distinct items with equal names count as different
    /// items.
    /// </summary>
    WearablesData weapons;
    WearablesData back;
    WearablesData tail;
    WearablesData bottom_Item;
    WearablesData gloves;
    WearablesData shirt;
    WearablesData pants;
    WearablesData tights;
    WearablesData neck;
    WearablesData shoes;
    WearablesData lens;
    WearablesData hat;
    WearablesData hair;
    WearablesData beard;
    WearablesData mask;
    /// <summary>
    /// The nose and earrings slots are equipped, replaced and given dumb forms by EquipThis like
    /// the other face slots. PartsRemover, ColorChanger and CanBeTextured do not read these two
    /// fields, so their part flags, colour materials and canBeTextured flag are not applied.
    /// </summary>
    WearablesData nose;
    WearablesData ears;
    WearablesData earrings;
    WearablesData eyebrows;
    WearablesData glasses;
    WearablesData teeth;
    WearablesData familiar;
    /// <summary>
    /// Slot for whole-figure items. BaseParts compares its name with "Mannequin Mask", "Green
    /// Fullsuit", "Shadowsuit" and "Lightsuit" to show a replacement body set, and PartsRemover
    /// checks the first two of those names for the dumb head. The part flag, colour and texture
    /// passes do not read this slot.
    /// </summary>
    WearablesData body;

    /// <summary>
    /// Selects the body set. BaseParts, PartsRemover and ColorChanger work on the female or the
    /// male pieces according to this value, and the shirt, hair and mask blocks of EquipThis use
    /// the fIdle, fShoot and fhairHat children only when it is true. ChangeGender reads the new
    /// value, so set this field before calling it.
    /// </summary>
    public bool female = false;

    /// <summary>
    /// Main male set. For a male figure BaseParts switches on the head, torso, idle upper arm,
    /// lower arm, legs, both pupils, eyeballs, eyebrows and undergarment. Each mannequin, suit or
    /// ghost override hides all sixteen fields of this group, alternates included.
    /// </summary>
    [Header("Male")]
    [SerializeField] GameObject maleHead;
    [SerializeField] GameObject maleTorso;
    [SerializeField] GameObject maleTopArm;
    /// <summary>
    /// Upper arm raised for a gun weapon. BaseParts and the weapon block in EquipThis swap it with
    /// maleTopArm, and unequipping a weapon reads its activeSelf to decide whether the idle arm and
    /// the shirt go back to idle.
    /// </summary>
    [SerializeField] GameObject maleTopArmShoot;
    [SerializeField] GameObject maleBotArm;
    [SerializeField] GameObject maleLegs;
    [SerializeField] GameObject malePupils1;
    [SerializeField] GameObject malePupils2;
    [SerializeField] GameObject maleEyeballs;
    [SerializeField] GameObject maleEyebrows;
    [SerializeField] GameObject maleUndergarment;
    /// <summary>
    /// PartsRemover switches maleCute and maleHoldBreath from the beard's diffHead and hbHead
    /// flags. BaseParts shows maleDumb and the two dumb pupils in place of maleHead and the normal
    /// pupils under a hat whose dumbHead is set.
    /// </summary>
    [SerializeField] GameObject maleCute;
    [SerializeField] GameObject maleHoldBreath;
    [SerializeField] GameObject maleDumb;
    [SerializeField] GameObject maleDumbPupils1;
    [SerializeField] GameObject maleDumbPupils2;

    /// <summary>
    /// Main female set; compared with the male set it adds femaleEyelash and femaleShirt. BaseParts
    /// hides femaleShirt while any shirt item is worn, and PartsRemover hides it while any item
    /// flags underGarment.
    /// </summary>
    [Header("Female")]
    [SerializeField] GameObject femaleHead;
    [SerializeField] GameObject femaleTorso;
    [SerializeField] GameObject femaleTopArm;
    [SerializeField] GameObject femaleTopArmShoot;
    [SerializeField] GameObject femaleBotArm;
    [SerializeField] GameObject femaleLegs;
    [SerializeField] GameObject femalePupils1;
    [SerializeField] GameObject femalePupils2;
    [SerializeField] GameObject femaleEyeballs;
    [SerializeField] GameObject femaleEyebrows;
    [SerializeField] GameObject femaleEyelash;
    [SerializeField] GameObject femaleUndergarment;
    [SerializeField] GameObject femaleShirt;
    [SerializeField] GameObject femaleCute;
    [SerializeField] GameObject femaleHoldBreath;
    [SerializeField] GameObject femaleDumb;
    [SerializeField] GameObject femaleDumbPupils1;
    [SerializeField] GameObject femaleDumbPupils2;

    /// <summary>
    /// The four coloured ghost sets share one layout: head, torso, idle and shoot upper arms, lower
    /// arm, pupils, eyeballs, eyebrows and alternate head pieces, with no legs. BaseParts shows a
    /// set when the gloves carry the matching ring name and the body item allows it. PartsRemover
    /// hides their pieces from the part flags for either gender.
    /// </summary>
    [Header("Ghost")]
    [SerializeField] GameObject ghostHead;
    [SerializeField] GameObject ghostTorso;
    [SerializeField] GameObject ghostTopArm;
    [SerializeField] GameObject ghostTopArmShoot;
    [SerializeField] GameObject ghostBotArm;
    [SerializeField] GameObject ghostPupils1;
    [SerializeField] GameObject ghostPupils2;
    [SerializeField] GameObject ghostEyeballs;
    [SerializeField] GameObject ghostEyebrows;
    [SerializeField] GameObject ghostCute;
    [SerializeField] GameObject ghostHoldBreath;
    [SerializeField] GameObject ghostDumb;
    [SerializeField] GameObject ghostDumbPupils1;
    [SerializeField] GameObject ghostDumbPupils2;

    [Header("Blue Ghost")]
    [SerializeField] GameObject blueGhostHead;
    [SerializeField] GameObject blueGhostTorso;
    [SerializeField] GameObject blueGhostTopArm;
    [SerializeField] GameObject blueGhostTopArmShoot;
    [SerializeField] GameObject blueGhostBotArm;
    [SerializeField] GameObject blueGhostPupils1;
    [SerializeField] GameObject blueGhostPupils2;
    [SerializeField] GameObject blueGhostEyeballs;
    [SerializeField] GameObject blueGhostEyebrows;
    [SerializeField] GameObject blueGhostCute;
    [SerializeField] GameObject blueGhostHoldBreath;
    [SerializeField] GameObject blueGhostDumb;
    [SerializeField] GameObject blueGhostDumbPupils1;
    [SerializeField] GameObject blueGhostDumbPupils2;

    [Header("Purple Ghost")]
    [SerializeField] GameObject purpleGhostHead;
    [SerializeField] GameObject purpleGhostTorso;
    [SerializeField] GameObject purpleGhostTopArm;
    [SerializeField] GameObject purpleGhostTopArmShoot;
    [SerializeField] GameObject purpleGhostBotArm;
    [SerializeField] GameObject purpleGhostPupils1;
    [SerializeField] GameObject purpleGhostPupils2;
    [SerializeField] GameObject purpleGhostEyeballs;
    [SerializeField] GameObject purpleGhostEyebrows;
    [SerializeField] GameObject purpleGhostCute;
    [SerializeField] GameObject purpleGhostHoldBreath;
    [SerializeField] GameObject purpleGhostDumb;
    [SerializeField] GameObject purpleGhostDumbPupils1;
    [SerializeField] GameObject purpleGhostDumbPupils2;

    [Header("Orange Ghost")]
    [SerializeField] GameObject orangeGhostHead;
    [SerializeField] GameObject orangeGhostTorso;
    [SerializeField] GameObject orangeGhostTopArm;
    [SerializeField] GameObject orangeGhostTopArmShoot;
    [SerializeField] GameObject orangeGhostBotArm;
    [SerializeField] GameObject orangeGhostPupils1;
    [SerializeField] GameObject orangeGhostPupils2;
    [SerializeField] GameObject orangeGhostEyeballs;
    [SerializeField] GameObject orangeGhostEyebrows;
    [SerializeField] GameObject orangeGhostCute;
    [SerializeField] GameObject orangeGhostHoldBreath;
    [SerializeField] GameObject orangeGhostDumb;
    [SerializeField] GameObject orangeGhostDumbPupils1;
    [SerializeField] GameObject orangeGhostDumbPupils2;

    /// <summary>
    /// Mannequin and suit sets have only a torso, idle and shoot upper arms, a lower arm and legs.
    /// BaseParts shows the set whose name matches the body slot, with or without a plain, blue or
    /// purple ghost ring, and then hides the whole main set, head and eyes included.
    /// </summary>
    [Header("Mannequin Male")]
    [SerializeField] GameObject mmaleTorso;
    [SerializeField] GameObject mmaleTopArm;
    [SerializeField] GameObject mmaleTopArmShoot;
    [SerializeField] GameObject mmaleBotArm;
    [SerializeField] GameObject mmaleLegs;

    [Header("Mannequin Female")]
    [SerializeField] GameObject mfemaleTorso;
    [SerializeField] GameObject mfemaleTopArm;
    [SerializeField] GameObject mfemaleTopArmShoot;
    [SerializeField] GameObject mfemaleBotArm;
    [SerializeField] GameObject mfemaleLegs;

    /// <summary>
    /// Shown for the "Green Fullsuit" body. With this body or with "Mannequin Mask", PartsRemover
    /// also keeps the dumb head and its pupils hidden under a dumbHead hat; the other two suits
    /// have no such rule.
    /// </summary>
    [Header("Green Fullsuit Male")]
    [SerializeField] GameObject gfmaleTorso;
    [SerializeField] GameObject gfmaleTopArm;
    [SerializeField] GameObject gfmaleTopArmShoot;
    [SerializeField] GameObject gfmaleBotArm;
    [SerializeField] GameObject gfmaleLegs;

    [Header("Green Fullsuit Female")]
    [SerializeField] GameObject gffemaleTorso;
    [SerializeField] GameObject gffemaleTopArm;
    [SerializeField] GameObject gffemaleTopArmShoot;
    [SerializeField] GameObject gffemaleBotArm;
    [SerializeField] GameObject gffemaleLegs;

    [Header("Shadowsuit Male")]
    [SerializeField] GameObject ssmaleTorso;
    [SerializeField] GameObject ssmaleTopArm;
    [SerializeField] GameObject ssmaleTopArmShoot;
    [SerializeField] GameObject ssmaleBotArm;
    [SerializeField] GameObject ssmaleLegs;

    [Header("Shadowsuit Female")]
    [SerializeField] GameObject ssfemaleTorso;
    [SerializeField] GameObject ssfemaleTopArm;
    [SerializeField] GameObject ssfemaleTopArmShoot;
    [SerializeField] GameObject ssfemaleBotArm;
    [SerializeField] GameObject ssfemaleLegs;

    [Header("Lightsuit Male")]
    [SerializeField] GameObject lsmaleTorso;
    [SerializeField] GameObject lsmaleTopArm;
    [SerializeField] GameObject lsmaleTopArmShoot;
    [SerializeField] GameObject lsmaleBotArm;
    [SerializeField] GameObject lsmaleLegs;

    [Header("Lightsuit Female")]
    [SerializeField] GameObject lsfemaleTorso;
    [SerializeField] GameObject lsfemaleTopArm;
    [SerializeField] GameObject lsfemaleTopArmShoot;
    [SerializeField] GameObject lsfemaleBotArm;
    [SerializeField] GameObject lsfemaleLegs;

    /// <summary>
    /// Base objects under the figure. After BaseChanger runs, exactly one of these twelve is
    /// active. Start and the top of EquipThis set only the first five, so the others depend on a
    /// refresh having run.
    /// </summary>
    [Header("Base")]
    [SerializeField] GameObject normalBase;
    [SerializeField] GameObject specialBase;
    [SerializeField] GameObject rollerBase;
    [SerializeField] GameObject frostBase;
    [SerializeField] GameObject bouncerBase;
    [SerializeField] GameObject cybernaticBase;
    [SerializeField] GameObject birdTribeBase;
    [SerializeField] GameObject roboChickBase;
    /// <summary>
    /// Used for shoes with the mount flag whose name is neither "Space Warrior Jet" nor "Magic
    /// Egg"; those two shoes have their own bases.
    /// </summary>
    [SerializeField] GameObject mountBase;
    [SerializeField] GameObject spaceWarriorBase;
    [SerializeField] GameObject magicEggBase;
    [SerializeField] GameObject roboRoosterBase;

    /// <summary>
    /// baseMat is the default material. ColorChanger resets the skin pieces to it before laying
    /// item materials over them, CanBeTextured gives it to items that cannot be textured, and
    /// Update forces it onto a few named renderers every frame.
    /// </summary>
    [Header("Base Material")]
    [SerializeField] Material baseMat;
    /// <summary>
    /// Object hidden when break mode is switched on. Nothing in this class shows it again; leaving
    /// break mode reloads the scene instead.
    /// </summary>
    [SerializeField] GameObject baseObj;

    /// <summary>
    /// Break mode, flipped by BreakAll. While it is true, EquipThis hides an item that is already
    /// visible without storing anything, shows any other item through the usual blocks, and then
    /// empties every slot. Items therefore pile up on the figure without being tracked, while the
    /// refresh treats the figure as bare.
    /// </summary>
    bool breakMe = false;

    // Start is called before the first frame update
    void Start()
    {
       // Builds the default figure for the serialized female value. With every slot null,
       // BaseParts hides all ghost, mannequin and suit pieces and shows the main set of that
       // gender with the normal head and the idle arm.
       BaseParts();
        // Normal base on and four others off; the remaining seven keep their scene state until the
        // first refresh chain runs BaseChanger.
        normalBase.SetActive(true);
        specialBase.SetActive(false);
        rollerBase.SetActive(false);
        frostBase.SetActive(false);
        bouncerBase.SetActive(false);
    }

    /// <summary>
    /// Expects female to hold the new value already: true hides the male main pieces, false hides
    /// the female ones. Slots and item children are left as they are.
    /// </summary>
    public void ChangeGender()
    {
        // The parts of the other gender are switched off here. The chosen gender's parts are shown
        // by BaseParts on the next equip.
        if (female)
        {
            // Change to Female
            // Removing existing parts
            maleLegs.SetActive(false);
            maleTorso.SetActive(false);
            maleHead.SetActive(false);
            maleTopArm.SetActive(false);
            maleBotArm.SetActive(false);
            maleUndergarment.SetActive(false);
            maleEyeballs.SetActive(false);
            malePupils1.SetActive(false);
            malePupils2.SetActive(false);
            maleEyebrows.SetActive(false);


        }
        else
        {
            // Change to Male
            femaleLegs.SetActive(false);
            femaleTorso.SetActive(false);
            femaleHead.SetActive(false);
            femaleTopArm.SetActive(false);
            femaleBotArm.SetActive(false);
            femaleUndergarment.SetActive(false);
            femaleEyeballs.SetActive(false);
            femalePupils1.SetActive(false);
            femalePupils2.SetActive(false);
            femaleEyebrows.SetActive(false);
            // femaleEyelash and femaleShirt have no male counterpart, so the female list has
            // twelve pieces against the male list's ten.
            femaleEyelash.SetActive(false);
            femaleShirt.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles break mode. Turning it on hides baseObj. Turning it off reloads the scene through
    /// ClearAll and returns, which throws away every slot and object state, so baseObj is not
    /// restored by hand here.
    /// </summary>
    public void BreakAll()
    {
        breakMe = !breakMe;

        if (breakMe == false)
        {
            ClearAll();
            return;
        }

        // Only baseObj changes here. Slots and visible items stay as they are until the next
        // EquipThis call, which empties the slots at its end.
        baseObj.SetActive(false);
    }

    /// <summary>
    /// Reloads the active scene by its build index, so the slot fields, break mode, female and
    /// every object's state come back as the scene defines them. BreakAll calls this to leave break
    /// mode.
    /// </summary>
    public void ClearAll()
    {
        //Reload Scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs each frame. For a worn mask or teeth item with one of three exact names, renderers
        // found by object name are given baseMat, replacing any material other methods assigned
        // since the previous frame. GameObject.Find returns only active objects, so each named
        // object must be active while its item is worn.
        if(mask != null)
        {
            // Names are matched with string equality, so case and spacing must match the item's
            // name exactly.
            if(mask.name == "Alien Snout")
            {
                GameObject.Find("beard_TrunkNose_mouthSquare").GetComponent<SpriteRenderer>().material = baseMat;
            }

            if(mask.name == "Dragon Hybrid Mask")
            {
                // Three lookups by name run each frame while this mask is worn; all three names
                // must resolve to active objects that have a SpriteRenderer.
                GameObject deepOneEye = GameObject.Find("deepOne_eye");
                GameObject deepOneEye1 = GameObject.Find("deepOne_eye1");
                GameObject deepOneEyeballs = GameObject.Find("eyeballs_deepOne");

                deepOneEye.GetComponent<SpriteRenderer>().material = baseMat;
                deepOneEye1.GetComponent<SpriteRenderer>().material = baseMat;
                deepOneEyeballs.GetComponent<SpriteRenderer>().material = baseMat;
            }
        }

        if(teeth != null)
        {
            // Same per-frame reset for a single mouth object while the teeth item of this name is
            // in the teeth slot.
            if(teeth.name == "Orc Teeth")
            {
                GameObject orcMouth = GameObject.Find("mouth_orc_happy");
                orcMouth.GetComponent<SpriteRenderer>().material = baseMat;
            }
        }
    }

    /// <summary>
    /// Equips or unequips one item. Every slot block whose flag wd sets runs, in the order weapons,
    /// back, tail, bottom item, gloves, shirt, pants, tights, neck, shoes, lens, hat, hair, beard,
    /// mask, nose, glasses, ears, earrings, eyebrows, teeth, familiar, body. Equipping the item
    /// already in a slot unequips it and returns at once, so later blocks for that item are skipped
    /// on that call. wd and its baseObj must not be null.
    /// </summary>
    public void EquipThis(WearablesData wd)
    {
        // Resets the figure for the current slots before any block runs. The weapon block below
        // reads the activeSelf of maleTopArmShoot and femaleTopArmShoot, which BaseParts has just
        // set: raised for a gun weapon on the plain set, and hidden when a ghost or suit set took
        // over.
        BaseParts();
        // Base reset ahead of the blocks; the refresh chain, at the end of this method or inside
        // UnequipCheck, settles all twelve bases through BaseChanger.
        normalBase.SetActive(true);
        specialBase.SetActive(false);
        rollerBase.SetActive(false);
        frostBase.SetActive(false);
        bouncerBase.SetActive(false);


        // In break mode the same-item tests below cannot match, because every slot is emptied at
        // the end of each break-mode call. Visibility takes their place: an item whose baseObj is
        // active is hidden here, and any other item falls through and is shown by the normal
        // blocks.
        if (breakMe)
        {
            if (wd.baseObj.activeSelf)
            {
                wd.baseObj.SetActive(false);
                // The refresh chain runs here because this path returns before the refresh at the
                // end of the method.
                PartsRemover();
                BaseChanger();
                EPWRWeaponChanger();
                ColorChanger();

                // Returning skips every slot block, so the hidden item is not recorded anywhere.
                return;
            }
            
        }

        // Weapons
        if (wd.weapons == true)
        {
            // Second equip of the current weapon. Both its objects are hidden, the slot is
            // emptied, and the arm, shirt and gloves are moved back toward their idle poses under
            // the conditions below.
            if (weapons == wd)
            {
                // Unequip
                weapons.baseObj.SetActive(false);
                // ewpr is optional; a weapon without it has only baseObj to hide.
                if (weapons.ewpr != null)
                {
                    weapons.ewpr.SetActive(false);
                }
                // Cleared before the pose code below, which reads female, shirt and gloves but not
                // weapons.
                weapons = null;


                // The arm and shirt go back to idle only when the shoot arm is up, as BaseParts
                // leaves it for a gun weapon on the plain set. A non-gun weapon leaves them as
                // they are.
                if (female == false)
                {
                    // Male
                    if (maleTopArmShoot.activeSelf)
                    {
                        maleTopArmShoot.SetActive(false);
                        maleTopArm.SetActive(true);

                        // The shirt follows the arm: its shoot child is hidden and its idle child
                        // shown, each only when present.
                        if (shirt != null)
                        {
                            if (shirt.shoot != null) shirt. shoot.SetActive(false);
                            if (shirt.idle != null) shirt.idle.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Female
                    if (femaleTopArmShoot.activeSelf)
                    {
                        femaleTopArmShoot.SetActive(false);
                        femaleTopArm.SetActive(true);

                        if (shirt != null)
                        {
                            // Female shirts prefer fShoot and fIdle and fall back to shoot and
                            // idle when a shirt lacks the female child; the female branches below
                            // use the same preference.
                            if (shirt.fShoot != null) shirt.fShoot.SetActive(false);
                            else if (shirt.shoot != null) shirt.shoot.SetActive(false);

                            if (shirt.fIdle != null) shirt.fIdle.SetActive(true);
                            else if (shirt.idle != null) shirt.idle.SetActive(true);
                        }           
                    }
                }

                // Gloves
                if(gloves != null)
                {
                    // Gloves are returned to idle here whatever the arm was doing, but only when
                    // they have a shoot child.
                    if(gloves.shoot != null)
                    {
                        gloves.shoot.SetActive(false);
                        if (gloves.idle != null) gloves.idle.SetActive(true);
                    }
                }
                // UnequipCheck clears any other slot holding this weapon and runs the refresh
                // chain. Without the return, a later block for another flag of the same item would
                // find its slot empty and equip the item again.
                UnequipCheck(wd);
                return;
            }

            // New weapon. The four branches below (male or female, gun or not) follow one order:
            // set the arm pose, retire the previous weapon, show and store the new one, apply the
            // EPWR swap, then pose the gloves and the shirt.
            if(female == false)
            {
                // The gun flag decides the pose. A gun raises the arm and moves gloves and shirt
                // to their shoot children; any other weapon keeps or restores the idle ones.
                if (wd.gun)
                {
                    // Male Shoot
                    if (!maleTopArmShoot.activeSelf)
                    {
                        // Swapped only if the shoot arm is not already up, as it is when BaseParts
                        // saw a gun weapon on the plain set at the top of this call.
                        maleTopArmShoot.SetActive(true);
                        maleTopArm.SetActive(false);
                    }

                    // Unequip Previous
                    if (weapons != null)
                    {
                        // The previous weapon loses both objects. UnequipCheck nulls the weapons
                        // field and any other slot that held it, and runs the refresh chain once
                        // with no weapon; the refresh at the end of this call then sets the arm
                        // for the new weapon.
                        weapons.baseObj.SetActive(false);

                        if (weapons.ewpr != null)
                        {
                            weapons.ewpr.SetActive(false);
                        }

                        UnequipCheck(weapons);
                    }

                    // Shown here, and hidden again just below if the EPWR swap applies.
                    wd.baseObj.SetActive(true);
                    // Stored so that the final refresh chain sees the new weapon.
                    weapons = wd;

                    // Electric Powerlines weapon check
                    if (shirt != null)
                    {
                        // With an isEPWR shirt, a weapon that has an ewpr object shows that object
                        // in place of baseObj. EPWRWeaponChanger makes this decision again during
                        // the refresh.
                        if(shirt.isEPWR == true)
                        {
                            if (wd.ewpr != null)
                            {
                                wd.ewpr.SetActive(true);
                                wd.baseObj.SetActive(false);
                            }
                        }
                    }
                    
                    // Gloves
                    if(gloves != null)
                    {
                        // Gloves without a shoot child, such as rings, keep their one pose.
                        if(gloves.shoot != null && gloves.shoot.activeSelf == false)
                        {
                            if (gloves.idle != null) gloves.idle.SetActive(false);
                            // The idle child is hidden before the shoot child is shown, so one
                            // glove pose is visible.
                            gloves.shoot.SetActive(true);
                        }
                    }

                    // Shirt
                    if(shirt != null)
                    {
                        // Male shirts switch only between idle and shoot; the f children are not
                        // used for a male figure.
                        if(shirt.shoot != null)
                        {
                            if(shirt.idle != null) shirt.idle.SetActive(false);
                            shirt.shoot.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Male Idle
                    if (!maleTopArm.activeSelf)
                    {
                        // The idle arm comes back only if it was hidden, as it is after a gun
                        // weapon.
                        maleTopArm.SetActive(true);
                        maleTopArmShoot.SetActive(false);
                    }

                    // Unequip Previous
                    if (weapons != null)
                    {
                        weapons.baseObj.SetActive(false);

                        if (weapons.ewpr != null)
                        {
                            weapons.ewpr.SetActive(false);
                        }

                        // Same retirement as in the gun branch. The weapons field still holds the
                        // old weapon here, so UnequipCheck nulls it before the new weapon is
                        // stored two lines down.
                        UnequipCheck(weapons);
                    }

                    wd.baseObj.SetActive(true);
                    weapons = wd;

                    // Electric Powerlines weapon check
                    if (shirt != null)
                    {
                        if (shirt.isEPWR == true)
                        {
                            if (wd.ewpr != null)
                            {
                                wd.ewpr.SetActive(true);
                                wd.baseObj.SetActive(false);
                            }
                        }
                    }

                    // Gloves
                    if (gloves != null)
                    {
                        // Gloves return to idle only if they have an idle child that is currently
                        // hidden; gloves without one keep their current pose.
                        if(gloves.idle != null && gloves.idle.activeSelf == false)
                        {
                            gloves.idle.SetActive(true);
                            if (gloves.shoot != null) gloves.shoot.SetActive(false);
                        }
                    }

                    // Shirt
                    if(shirt != null)
                    {
                        // A shirt with an idle child is put in the idle pose; a shirt without one
                        // keeps its current children.
                        if(shirt.idle != null)
                        {
                            shirt.idle.SetActive(true);
                            if(shirt.shoot != null) shirt.shoot.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // Female gun branch: same order as the male one, using the female arm pair.
                if (wd.gun)
                {
                    // Female Shoot
                    if (!femaleTopArmShoot.activeSelf)
                    {
                        // Raised only if not already up; femaleTopArm is hidden at the same time
                        // so that a single upper arm shows.
                        femaleTopArmShoot.SetActive(true);
                        femaleTopArm.SetActive(false);
                    }

                    // Unequip Previous
                    if (weapons != null)
                    {
                        weapons.baseObj.SetActive(false);

                        if (weapons.ewpr != null)
                        {
                            weapons.ewpr.SetActive(false);
                        }

                        UnequipCheck(weapons);
                    }

                    wd.baseObj.SetActive(true);
                    weapons = wd;

                    // Electric Powerlines weapon check
                    if (shirt != null)
                    {
                        if (shirt.isEPWR == true)
                        {
                            if (wd.ewpr != null)
                            {
                                wd.ewpr.SetActive(true);
                                wd.baseObj.SetActive(false);
                            }
                        }
                    }

                    // Gloves
                    if (gloves != null)
                    {
                        // Same glove rule as the male branch: only gloves with a hidden shoot
                        // child switch pose.
                        if (gloves.shoot != null && gloves.shoot.activeSelf == false)
                        {
                            if (gloves.idle != null) gloves.idle.SetActive(false);
                            gloves.shoot.SetActive(true);
                        }
                    }

                    // Shirt
                    if(shirt != null)
                    {
                        // fShoot wins over shoot, and a shirt with neither keeps its current
                        // children. For example, a shirt with only idle and shoot is shown in
                        // shoot, with idle hidden.
                        if(shirt.fShoot != null)
                        {
                            if (shirt.fIdle != null) shirt.fIdle.SetActive(false);
                            shirt.fShoot.SetActive(true);

                        }else if(shirt.shoot != null)
                        {
                            if (shirt.idle != null) shirt.idle.SetActive(false);
                            shirt.shoot.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Female Idle
                    if (!femaleTopArm.activeSelf)
                    {
                        // Female non-gun weapon: the idle arm is restored only if it was hidden.
                        femaleTopArm.SetActive(true);
                        femaleTopArmShoot.SetActive(false);
                    }

                    // Unequip Previous
                    if (weapons != null)
                    {
                        weapons.baseObj.SetActive(false);

                        if (weapons.ewpr != null)
                        {
                            weapons.ewpr.SetActive(false);
                        }

                        UnequipCheck(weapons);
                    }

                    wd.baseObj.SetActive(true);
                    weapons = wd;

                    // Electric Powerlines weapon check
                    if (shirt != null)
                    {
                        if (shirt.isEPWR == true)
                        {
                            if (wd.ewpr != null)
                            {
                                wd.ewpr.SetActive(true);
                                wd.baseObj.SetActive(false);
                            }
                        }
                    }

                    // Gloves
                    if(gloves != null)
                    {
                        // Gloves with a hidden idle child go back to idle, and their shoot child
                        // is hidden when present.
                        if(gloves.idle != null && gloves.idle.activeSelf == false)
                        {
                            gloves.idle.SetActive(true);
                            if (gloves.shoot != null) gloves.shoot.SetActive(false);
                        }
                    }

                    // Shirt
                    if(shirt != null)
                    {
                        // fIdle wins over idle, and the matching shoot child is hidden; a shirt
                        // with neither stays as it is.
                        if(shirt.fIdle != null)
                        {
                            shirt.fIdle.SetActive(true);
                            if(shirt.fShoot != null) shirt.fShoot.SetActive(false);
                        }else if(shirt.idle != null)
                        {
                            shirt.idle.SetActive(true);
                            if (shirt.shoot != null) shirt.shoot.SetActive(false);
                        }
                    }
                }
            }
        }

        // Back
        if(wd.back == true)
        {
            // Back slot. The other simple slots below use the same toggle: the current item again
            // means unequip and return; otherwise the old item is hidden and handed to
            // UnequipCheck, and the new one is shown and stored.
            if (back == wd)
            {
                // Unequip
                back.baseObj.SetActive(false);
                back = null;
                // UnequipCheck runs the refresh chain, so this return skips nothing that the end
                // of the method would do.
                UnequipCheck(wd);
                return;
            }

            if (back != null)
            {
                back.baseObj.SetActive(false);
                // Hiding the old item's baseObj once is enough, since every slot the item fills
                // shows that same object, and UnequipCheck empties all of those slots.
                UnequipCheck(back);
            }


            // Shown and stored after the old item is gone, so the refresh inside UnequipCheck ran
            // without either item and the final refresh includes the new one.
            wd.baseObj.SetActive(true);
            back = wd;
        }

        // Tail
        if (wd.tail == true)
        {
            // An item that sets both the back and tail flags is stored in both fields. On its
            // second equip the back block unequips it and returns after UnequipCheck has already
            // emptied tail, so this block is not reached for it.
            if (tail == wd)
            {
                // Unequip
                tail.baseObj.SetActive(false);
                tail = null;
                UnequipCheck(wd);
                return;
            }

            if (tail != null)
            {
                tail.baseObj.SetActive(false);
                // Same hand-over as for back; the refresh inside UnequipCheck runs once for each
                // replaced item.
                UnequipCheck(tail);
            }

            wd.baseObj.SetActive(true);
            tail = wd;
        }

        // Bottom Item
        if (wd.bottom_Item == true)
        {
            // Bottom item slot, same toggle as back and tail. PartsRemover and ColorChanger read
            // it fourth, after weapons, back and tail.
            if (bottom_Item == wd)
            {
                // Unequip
                bottom_Item.baseObj.SetActive(false);
                bottom_Item = null;
                UnequipCheck(wd);
                return;
            }

            if (bottom_Item != null)
            {
                bottom_Item.baseObj.SetActive(false);
                UnequipCheck(bottom_Item);
            }

            wd.baseObj.SetActive(true);
            bottom_Item = wd;

        }

        // Gloves
        if(wd.gloves == true)
        {
            // Gloves unequip. A visible shoot child is returned to idle before baseObj is hidden,
            // so the item is stored in its idle pose and shows idle the next time it is equipped
            // without a gun.
            if (gloves == wd)
            {
                // Unequip
                if (gloves.shoot != null && gloves.shoot.activeSelf == true)
                {
                    gloves.shoot.SetActive(false);
                    if (gloves.idle != null) gloves.idle.SetActive(true);
                }

                // Hidden after the pose reset; the active states of the children persist under the
                // hidden baseObj.
                gloves.baseObj.SetActive(false);
                gloves = null;
                UnequipCheck(wd);
                return;
            }

            // The old gloves are hidden and handed to UnequipCheck in all three branches. Only
            // gloves with a visible shoot child first have it reset to idle, for the same reason
            // as on unequip.
            if(gloves != null)
            {
                if(gloves.shoot != null)
                {
                    if (gloves.shoot.activeSelf == true)
                    {
                        gloves.shoot.SetActive(false);
                        if (gloves.idle != null) gloves.idle.SetActive(true);
                        gloves.baseObj.SetActive(false);
                        UnequipCheck(gloves);
                    }
                    else
                    {
                        gloves.baseObj.SetActive(false);
                        UnequipCheck(gloves);
                    }
                }
                else
                {
                    gloves.baseObj.SetActive(false);
                    UnequipCheck(gloves);
                }
                
            }

            // Without a weapon, the new gloves show in whatever pose their children were left in,
            // which the gloves' unequip and replace paths leave at idle.
            if(weapons == null)
            {
                // Equip Idle
                wd.baseObj.SetActive(true);
                gloves = wd;
            }
            else
            {
                // With a weapon, the gloves are shown and then switched to shoot only for a gun,
                // and only if they have a shoot child; otherwise they keep their stored pose.
                wd.baseObj.SetActive(true);
                gloves = wd;

                if (weapons.gun == true && wd.shoot != null)
                {
                    // Equip Shoot
                    if (wd.idle != null) wd.idle.SetActive(false);
                    wd.shoot.SetActive(true);
                }
            }
        }

        // Shirt
        if(wd.shirt == true)
        {
            // Shirt unequip. When the shirt has an idle child, a visible shoot child is first
            // swapped back to idle (fShoot to fIdle for a female figure whose shirt has both), so
            // the item is stored idle.
            if (shirt == wd)
            {
                if(shirt.idle != null)
                {
                    if (female == false)
                    {
                        if(shirt.shoot != null)
                        {
                            if (shirt.shoot.activeSelf == true)
                            {
                                shirt.shoot.SetActive(false);
                                shirt.idle.SetActive(true);
                            }
                        }
                        
                    }
                    else
                    {
                        // A female figure uses the f pair only when the shirt has both fIdle and
                        // fShoot; otherwise the shared pair is reset.
                        if(shirt.fIdle != null && shirt.fShoot != null)
                        {
                            if (shirt.fShoot.activeSelf == true)
                            {
                                shirt.fShoot.SetActive(false);
                                shirt.fIdle.SetActive(true);
                            }
                        }
                        else
                        {
                            if (shirt.shoot != null)
                            {
                                if (shirt.shoot.activeSelf == true)
                                {
                                    shirt.shoot.SetActive(false);
                                    shirt.idle.SetActive(true);
                                }
                            }
                        }
                    }
                }
                

                // Unequip
                shirt.baseObj.SetActive(false);
                // Hidden last, after the pose reset, and then cleared from every slot by
                // UnequipCheck.
                shirt = null;
                UnequipCheck(wd);
                return;
            }

            // The old shirt has all four pose children hidden as well as baseObj, so none of its
            // poses is left switched on for its next equip.
            if(shirt != null)
            {
                if(shirt.idle != null) shirt.idle.SetActive(false);
                if(shirt.shoot != null) shirt.shoot.SetActive(false);
                if(shirt.fIdle != null) shirt.fIdle.SetActive(false);
                if(shirt.fShoot != null) shirt.fShoot.SetActive(false);
                shirt.baseObj.SetActive(false);
                UnequipCheck(shirt);
            }

            // The new shirt's idle child is hidden first; the branches below switch on the pose
            // they choose.
            if(wd.idle != null) wd.idle.SetActive(false);

            // Male pose: shoot when the weapon is a gun and the shirt has shoot, idle in every
            // other case. For example, a gun weapon and a shirt with idle and shoot end with
            // baseObj and shoot visible, and idle hidden by the line above.
            if (female == false)
            {
                // Male
                if (weapons != null)
                {
                    if (weapons.gun == true)
                    {
                        if (wd.shoot != null)
                        {
                            wd.baseObj.SetActive(true);
                            wd.shoot.SetActive(true);
                        }
                        else
                        {
                            wd.baseObj.SetActive(true);
                            if (wd.idle != null) wd.idle.SetActive(true);
                        }
                    }
                    else
                    {
                        // Equip Male Idle
                        wd.baseObj.SetActive(true);
                        if (wd.idle != null) wd.idle.SetActive(true);
                    }
                }
                else
                {
                    // Equip Male Idle
                    wd.baseObj.SetActive(true);
                    if (wd.idle != null) wd.idle.SetActive(true);
                }

                // Stored after the pose is set. The refresh chain reads shirt for its part flags,
                // the base choice, the EPWR swap and the materials.
                shirt = wd;
            }
            else
            {
                // Female
                if (weapons != null)
                {
                    // Female pose with a gun weapon. A shirt with fIdle uses the female pair,
                    // showing fShoot when present and fIdle otherwise; a shirt without fIdle shows
                    // shoot when present and idle otherwise.
                    if (weapons.gun == true)
                    {
                        if (wd.fIdle != null)
                        {
                            wd.baseObj.SetActive(true);
                            if (wd.fShoot == null)
                            {
                                wd.fIdle.SetActive(true);
                            }
                            else
                            {
                                wd.fShoot.SetActive(true);
                            }
                        }
                        else
                        {
                            wd.baseObj.SetActive(true);
                            if (wd.shoot == null)
                            {
                                if (wd.idle != null) wd.idle.SetActive(true);
                            }
                            else
                            {
                                wd.shoot.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        // Non-gun weapon: fIdle when present, else idle.
                        if (wd.fIdle != null)
                        {
                            wd.baseObj.SetActive(true);
                            wd.fIdle.SetActive(true);
                        }
                        else
                        {
                            wd.baseObj.SetActive(true);
                            if (wd.idle != null) wd.idle.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Equip Female Idle
                    if (wd.fIdle != null)
                    {
                        wd.baseObj.SetActive(true);
                        wd.fIdle.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                        if (wd.idle != null) wd.idle.SetActive(true);
                    }
                }


                // Stored for the female figure at the end of whichever branch ran.
                shirt = wd;
            }
        }

        // Pants
        if (wd.pants == true)
        {
            // Pants, tights, neck and shoes are plain toggles with no pose children. Their effect
            // comes later, through part flags and colours in the refresh chain and, for shoes,
            // through the base choice.
            if (pants == wd)
            {
                // Unequip
                pants.baseObj.SetActive(false);
                pants = null;

                UnequipCheck(wd);
                return;
            }

            if (pants != null)
            {
                pants.baseObj.SetActive(false);
                UnequipCheck(pants);
            }



            wd.baseObj.SetActive(true);
            pants = wd;
        }

        // Tights
        if (wd.tights == true)
        {
            // Tights slot, same toggle as pants. Tights and pants are separate slots, so both can
            // be worn at once.
            if (tights == wd)
            {
                // Unequip
                tights.baseObj.SetActive(false);
                tights = null;

                UnequipCheck(wd);
                return;
            }

            if (tights != null)
            {
                tights.baseObj.SetActive(false);
                UnequipCheck(tights);
            }


            wd.baseObj.SetActive(true);
            tights = wd;
        }

        // Neck
        if (wd.neck == true)
        {
            // Neck slot, same toggle. PartsRemover gathers its part flags like those of any other
            // tracked slot.
            if (neck == wd)
            {
                // Unequip
                neck.baseObj.SetActive(false);
                neck = null;

                UnequipCheck(wd);
                return;
            }

            if (neck != null)
            {
                neck.baseObj.SetActive(false);
                UnequipCheck(neck);
            }

            wd.baseObj.SetActive(true);
            neck = wd;
        }

        // Shoes
        if (wd.shoes == true)
        {
            // Shoes slot. BaseChanger matches the stored shoes by name and by mount flag, so
            // changing shoes here can swap the base object during the refresh.
            if (shoes == wd)
            {
                // Unequip
                shoes.baseObj.SetActive(false);
                shoes = null;

                UnequipCheck(wd);
                return;
            }

            if (shoes != null)
            {
                shoes.baseObj.SetActive(false);
                UnequipCheck(shoes);
            }


            // Stored after the old shoes are gone; the final refresh chain applies the base for
            // the new shoes.
            wd.baseObj.SetActive(true);
            shoes = wd;
        }

        // Lens
        if(wd.lens == true)
        {
            // Lens slot, the first of the face slots with a dumb object, an alternate form shown
            // instead of baseObj under a dumbHead hat. Both forms are hidden whenever the item is
            // unequipped or replaced here, since either one may be the visible form.
            if(lens == wd)
            {
                // Unequip
                lens.baseObj.SetActive(false);
                if (lens.dumb != null) lens.dumb.SetActive(false);

                lens = null;
                UnequipCheck(wd);
                return;
            }

            // Replacing a lens hides both forms of the old one before the new one picks its form.
            if(lens != null)
            {
                lens.baseObj.SetActive(false);
                if (lens.dumb != null) lens.dumb.SetActive(false);
                UnequipCheck(lens);
            }

            // Dumb Head
            if (hat != null)
            {
                // The dumb form is chosen only when the current hat has dumbHead and the item has
                // a dumb object; otherwise baseObj is shown. For example, a lens with a dumb
                // object under a dumbHead hat shows dumb and leaves baseObj as it was.
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            // Stored whichever form was shown, which is why the unequip and replace paths above
            // hide both forms.
            lens = wd;
        }

        // Hat
        if(wd.hat == true)
        {
            // Hat unequip first returns the current hair from its hat version to its plain
            // version: hairHat to idle for a male figure; for a female one, fhairHat to fIdle when
            // present, else hairHat to idle.
            if(hat == wd)
            {
                // Unequip
                if(hair != null)
                {
                    if (female == false)
                    {
                        // Equip old Hair
                        if (hair.hairHat != null)
                        {
                            hair.hairHat.SetActive(false);
                            if (hair.idle != null) hair.idle.SetActive(true);
                        }
                        else
                        {
                            if (hair.hairHat != null) hair.hairHat.SetActive(false);
                            if (hair.idle != null) hair.idle.SetActive(true);
                        }
                    }
                    else
                    {
                        // fIdle must be set on any hair that has fhairHat, because it is switched
                        // on here without a null check.
                        if (hair.fhairHat != null)
                        {
                            hair.fhairHat.SetActive(false);
                            hair.fIdle.SetActive(true);
                        }
                        else if (hair.hairHat != null)
                        {
                            hair.hairHat.SetActive(false);
                            if (hair.idle != null) hair.idle.SetActive(true);
                        }
                    }
                }
                

                // The hat is hidden after the hair is restored; the refresh inside UnequipCheck
                // then clears the dumb head and pupils that a dumbHead hat had shown.
                hat.baseObj.SetActive(false);
                hat = null;
                UnequipCheck(wd);
                return;
            }

            // Replacing a hat hands the old one to UnequipCheck, whose refresh runs with no hat
            // before the new hat and the hair choice below are applied.
            if (hat != null)
            {
                hat.baseObj.SetActive(false);
                UnequipCheck(hat);
            }
            
            // A new hat decides the hair form: noRemove false switches the hair to its hat
            // version, and noRemove true keeps the plain version. Hair without a hat version is
            // left as it is.
            if(hair != null)
            {
                if(female == false)
                {
                    // Check for Dynamic Hair
                    if (hair.hairHat != null)
                    {
                        // For example, male hair with hairHat and a hat with noRemove false end
                        // with hairHat shown and idle hidden; with noRemove true it is the
                        // reverse. hair.idle must be set whenever hairHat is.
                        if (wd.noRemove == false)
                        {
                            hair.hairHat.SetActive(true);
                            hair.idle.SetActive(false);
                        }
                        else
                        {
                            hair.hairHat.SetActive(false);
                            hair.idle.SetActive(true);
                        }

                    }
                }
                else
                {
                    // Female figures use the fhairHat and fIdle pair when the hair has fhairHat,
                    // and the shared hairHat and idle pair otherwise; fIdle must be set whenever
                    // fhairHat is.
                    if (hair.fhairHat != null)
                    {
                        if (wd.noRemove == false)
                        {
                            hair.fhairHat.SetActive(true);
                            hair.fIdle.SetActive(false);
                        }
                        else
                        {
                            hair.fhairHat.SetActive(false);
                            hair.fIdle.SetActive(true);
                        }

                    }
                    else if (hair.hairHat != null)
                    {
                        if (wd.noRemove == false)
                        {
                            hair.hairHat.SetActive(true);
                            hair.idle.SetActive(false);
                        }
                        else
                        {
                            hair.hairHat.SetActive(false);
                            hair.idle.SetActive(true);
                        }

                    }
                }
                
            }

            // The hat is shown through its baseObj; unlike the face slots it has no dumb form.
            wd.baseObj.SetActive(true);
            hat = wd;
        }

        // hair
        if(wd.hair == true)
        {
            // All four hair children are hidden before baseObj, so none is left active under the
            // hidden object to reappear with it on the next equip.
            if(hair == wd)
            {
                if (hair.idle != null) hair.idle.SetActive(false);
                if (hair.hairHat != null) hair.hairHat.SetActive(false);
                if (hair.fIdle != null) hair.fIdle.SetActive(false);
                if (hair.fhairHat != null) hair.fhairHat.SetActive(false);

                // Unequip
                hair.baseObj.SetActive(false);
                hair = null;
                UnequipCheck(wd);
                return;
            }

            // Replacing hair clears the old hair's children in the same way.
            if (hair != null)
            {
                if (hair.idle != null) hair.idle.SetActive(false);
                if (hair.hairHat != null) hair.hairHat.SetActive(false);
                if (hair.fIdle != null) hair.fIdle.SetActive(false);
                if (hair.fhairHat != null) hair.fhairHat.SetActive(false);

                hair.baseObj.SetActive(false);
                UnequipCheck(hair);
            }

            // idle is hidden first; the branches below switch on the one child that suits the hat
            // and the figure.
            if (wd.idle != null) wd.idle.SetActive(false);

            // Male
            if (female == false)
            {
                // Male: hairHat shows only when a hat with noRemove false is worn and the hair has
                // hairHat; in every other case idle shows when present.
                if(hat != null)
                {
                    if(wd.hairHat != null)
                    {
                        if(hat.noRemove == false)
                        {
                            wd.hairHat.SetActive(true);
                        }
                        else
                        {
                            if (wd.idle != null) wd.idle.SetActive(true);
                        }
                    }
                    else
                    {
                        if (wd.idle != null) wd.idle.SetActive(true);
                    }
                }
                else
                {
                    if (wd.idle != null) wd.idle.SetActive(true);
                }

                wd.baseObj.SetActive(true);
                hair = wd;
            }
            else
            {
                // Female
                if (hat != null)
                {
                    // Female with a hat: the order of preference is fhairHat, then hairHat, then
                    // fIdle, then idle, and a noRemove hat sends each hat version back to its
                    // matching plain child.
                    if (wd.fhairHat != null)
                    {
                        if(hat.noRemove == false)
                        {
                            wd.fhairHat.SetActive(true);
                        }
                        else
                        {
                            // For example, hair with fhairHat and fIdle under a noRemove hat shows
                            // fIdle; hair without fIdle falls back to idle.
                            if (wd.fIdle != null)
                            {
                                wd.fIdle.SetActive(true);
                            }
                            else
                            {
                                if (wd.idle != null) wd.idle.SetActive(true);
                            }
                        }

                    }
                    else if (wd.hairHat != null)
                    {
                        if(hat.noRemove == false)
                        {
                            wd.hairHat.SetActive(true);
                        }
                        else
                        {
                            if (wd.idle != null) wd.idle.SetActive(true);
                        }
                    }else if (wd.fIdle != null)
                    {
                        // Hair with no hat version shows its plain child, fIdle before idle.
                        wd.fIdle.SetActive(true);
                    }
                    else
                    {
                        if (wd.idle != null) wd.idle.SetActive(true);
                    }

                    wd.baseObj.SetActive(true);
                    hair = wd;
                }
                else
                {
                    // No hat: fIdle when present, else idle.
                    if (wd.fIdle != null)
                    {
                        wd.fIdle.SetActive(true);
                    }
                    else
                    {
                        if (wd.idle != null) wd.idle.SetActive(true);
                    }

                    wd.baseObj.SetActive(true);
                    hair = wd;
                }


            }
        }

        // Beard
        if(wd.beard == true)
        {
            // Beard slot, a face slot with a dumb form, like lens.
            if(beard == wd)
            {
                // Unequip
                beard.baseObj.SetActive(false);
                if (beard.dumb != null) beard.dumb.SetActive(false);
                beard = null;
                UnequipCheck(wd);
                return;
            }

            // Replacing a beard normally hides the old one and clears it with UnequipCheck. When
            // the two items are "Brown Paper Bag" and "Dragon Hybrid Mask", in either order, the
            // old one stays visible and stays in any other slot it fills; it loses only the beard
            // slot, which is overwritten below.
            if (beard != null)
            {
                if (!(beard.name == "Brown Paper Bag" && wd.name == "Dragon Hybrid Mask"))
                {
                    if (!(wd.name == "Brown Paper Bag" && beard.name == "Dragon Hybrid Mask"))
                    {
                        beard.baseObj.SetActive(false);
                        if (beard.dumb != null) beard.dumb.SetActive(false);
                        UnequipCheck(beard);
                    }
                }

                
            }

            // Dumb Head
            if (hat != null)
            {
                // Same dumb-form choice as for lens, read from the hat already worn.
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            // Stored after the form is set; PartsRemover reads the beard's diffHead and hbHead to
            // pick the alternate head pieces.
            beard = wd;
        }

        // Mask
        if(wd.mask == true)
        {
            // The current mask's idle and fIdle children are hidden first, on both unequip and
            // replace, so the mask is stored with neither pose child on and the branches below
            // switch on the one they pick.
            if(mask != null)
            {
                if (mask.idle != null) mask.idle.SetActive(false);
                if (mask.fIdle != null) mask.fIdle.SetActive(false);
            }
            // Mask unequip hides both forms and clears the mask from every slot.
            if(mask == wd)
            {
                mask.baseObj.SetActive(false);
                if (mask.dumb != null) mask.dumb.SetActive(false);
                mask = null;
                UnequipCheck(wd);
                return;
            }

            // A mask replacement has no exception by item name, so the old mask leaves in every
            // case.
            if (mask != null)
            {
                mask.baseObj.SetActive(false);
                if (mask.dumb != null) mask.dumb.SetActive(false);
                UnequipCheck(mask);
            }
            
            // Stored before the pose is chosen; the code below works through the mask field, which
            // now holds wd.
            wd.baseObj.SetActive(true);
            mask = wd;

            // Male
            if (female == false)
            {
                // Male: idle is switched on first, and then the hat decides between baseObj and
                // the dumb form.
                if(mask.idle != null) mask.idle.SetActive(true);

                if (hat != null)
                {
                    // Under a dumbHead hat, a mask with a dumb object hides baseObj, shows dumb
                    // and switches idle on again; a mask without dumb keeps baseObj.
                    if (hat.dumbHead)
                    {
                        if (mask.dumb != null)
                        {
                            mask.dumb.SetActive(true);
                            mask.baseObj.SetActive(false);

                            if (mask.idle != null) mask.idle.SetActive(true);
                        }
                    }
                    else
                    {
                        // Any other hat, or none, hides dumb, undoing a dumb form left from an
                        // earlier equip.
                        if(mask.dumb != null) mask.dumb.SetActive(false);
                    }
                }
                else
                {
                    if(mask.dumb != null) mask.dumb.SetActive(false);
                }
            }
            else
            {
                // Female
                if (mask.fIdle != null)mask.fIdle.SetActive(true);
                else if (mask.idle != null) mask.idle.SetActive(true);

                // Female: fIdle when present, else idle, then the same hat rule; in the dumb case
                // the chosen plain child is switched on again after baseObj is hidden.
                if (hat != null)
                {
                    if (hat.dumbHead)
                    {
                        if (mask.dumb != null)
                        {
                            mask.dumb.SetActive(true);
                            mask.baseObj.SetActive(false);

                            if (mask.fIdle != null) mask.fIdle.SetActive(true);
                            else if (mask.idle != null) mask.idle.SetActive(true);
                        }
                    }
                    else
                    {
                        if (mask.dumb != null) mask.dumb.SetActive(false);
                    }
                }
                else
                {
                    if (mask.dumb != null) mask.dumb.SetActive(false);
                }
            }
        }

        // Nose
        if(wd.nose == true)
        {
            // Nose slot, a face slot with a dumb form. Its part flags and materials are not read
            // by the refresh passes.
            if(nose == wd)
            {
                // Unequip
                nose.baseObj.SetActive(false);
                if (nose.dumb != null) nose.dumb.SetActive(false);
                nose = null;
                UnequipCheck(wd);
                return;
            }

            // Same name-pair exception as for beard: "Brown Paper Bag" and "Dragon Hybrid Mask",
            // in either order, leave the old nose visible.
            if (nose != null)
            {
                if (!(nose.name == "Brown Paper Bag" && wd.name == "Dragon Hybrid Mask"))
                {
                    if (!(wd.name == "Brown Paper Bag" && nose.name == "Dragon Hybrid Mask"))
                    {
                        nose.baseObj.SetActive(false);
                        if (nose.dumb != null) nose.dumb.SetActive(false);
                        UnequipCheck(nose);
                    }
                }

                
            }

            // Dumb Head
            if (hat != null)
            {
                // Dumb form under a dumbHead hat, baseObj otherwise.
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            nose = wd;
        }

        // Glasses
        if(wd.glasses == true)
        {
            // Glasses slot, same pattern as nose and beard.
            if(glasses == wd)
            {
                // Unequip
                glasses.baseObj.SetActive(false);
                if (glasses.dumb != null) glasses.dumb.SetActive(false);
                glasses = null;

                UnequipCheck(wd);
                return;
            }

            if (glasses != null)
            {
                // When the exception applies, the old glasses are neither hidden nor passed to
                // UnequipCheck, so they stay in any other slot they fill and keep contributing
                // part flags and colours from there.
                if (!(glasses.name == "Brown Paper Bag" && wd.name == "Dragon Hybrid Mask"))
                {
                    if (!(wd.name == "Brown Paper Bag" && glasses.name == "Dragon Hybrid Mask"))
                    {
                        glasses.baseObj.SetActive(false);
                        if (glasses.dumb != null) glasses.dumb.SetActive(false);
                        UnequipCheck(glasses);
                    }
                }

                
            }

            // Dumb Head
            if (hat != null)
            {
                // The form is chosen once, from the hat worn at this moment.
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            glasses = wd;
        }

        // Ears
        if(wd.ears == true)
        {
            // Ears slot, same pattern; unlike nose, ears is read by PartsRemover, ColorChanger and
            // CanBeTextured.
            if(ears == wd)
            {
                // Unequip
                ears.baseObj.SetActive(false);
                if (ears.dumb != null) ears.dumb.SetActive(false);
                ears = null;

                UnequipCheck(wd);
                return;
            }

            if (ears != null)
            {
                // Name-pair exception again, checked with the same two names.
                if (!(ears.name == "Brown Paper Bag" && wd.name == "Dragon Hybrid Mask"))
                {
                    if (!(wd.name == "Brown Paper Bag" && ears.name == "Dragon Hybrid Mask"))
                    {
                        ears.baseObj.SetActive(false);
                        if (ears.dumb != null) ears.dumb.SetActive(false);
                        UnequipCheck(ears);
                    }
                }

                
            }

            // Dumb Head
            if (hat != null)
            {
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            ears = wd;

        }

        // Earrings
        if(wd.earrings == true)
        {
            // Earrings slot. It has the dumb form but no name-pair exception, so replaced earrings
            // leave in every case.
            if(earrings == wd)
            {
                // Unequip
                earrings.baseObj.SetActive(false);
                if (earrings.dumb != null) earrings.dumb.SetActive(false);
                earrings = null;

                UnequipCheck(wd);
                return;
            }

            if (earrings != null)
            {
                earrings.baseObj.SetActive(false);
                if (earrings.dumb != null) earrings.dumb.SetActive(false);
                UnequipCheck(earrings);
            }


            // Dumb Head
            if (hat != null)
            {
                // For example, earrings without a dumb object under a dumbHead hat fall back to
                // baseObj.
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            earrings = wd;

        }


        // Eyebrows
        if(wd.eyebrows == true)
        {
            // Eyebrows slot. Besides the eight part flags, its item is the one source of
            // removeEyebrows, which PartsRemover reads to hide the eyebrows of the main and ghost
            // sets.
            if(eyebrows == wd)
            {
                // Unequip
                eyebrows.baseObj.SetActive(false);
                if (eyebrows.dumb != null) eyebrows.dumb.SetActive(false);
                eyebrows = null;

                UnequipCheck(wd);
                return;
            }

            if (eyebrows != null)
            {
                // Name-pair exception as for beard.
                if (!(eyebrows.name == "Brown Paper Bag" && wd.name == "Dragon Hybrid Mask"))
                {
                    if (!(wd.name == "Brown Paper Bag" && eyebrows.name == "Dragon Hybrid Mask"))
                    {
                        eyebrows.baseObj.SetActive(false);
                        if (eyebrows.dumb != null) eyebrows.dumb.SetActive(false);
                        UnequipCheck(eyebrows);
                    }
                }

               
            }

            // Dumb Head
            if (hat != null)
            {
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            // Stored after the form is chosen; PartsRemover reads removeEyebrows from this slot.
            eyebrows = wd;
        }

        // Teeth
        if(wd.teeth == true)
        {
            // Teeth slot, following the face pattern with a dumb form. Update also watches this
            // slot for the item named "Orc Teeth".
            if(teeth == wd)
            {
                // Unequip
                teeth.baseObj.SetActive(false);
                if (teeth.dumb != null) teeth.dumb.SetActive(false);
                teeth = null;

                UnequipCheck(wd);
                return;
            }

            if (teeth != null)
            {
                // Name-pair exception as for beard.
                if (!(teeth.name == "Brown Paper Bag" && wd.name == "Dragon Hybrid Mask"))
                {
                    if (!(wd.name == "Brown Paper Bag" && teeth.name == "Dragon Hybrid Mask"))
                    {
                        teeth.baseObj.SetActive(false);
                        if (teeth.dumb != null) teeth.dumb.SetActive(false);
                        UnequipCheck(teeth);
                    }
                }
                
            }
            // Dumb Head
            if (hat != null)
            {
                if (hat.dumbHead)
                {
                    if (wd.dumb != null)
                    {
                        wd.dumb.SetActive(true);
                    }
                    else
                    {
                        wd.baseObj.SetActive(true);
                    }
                }
                else
                {
                    wd.baseObj.SetActive(true);
                }
            }
            else
            {
                wd.baseObj.SetActive(true);
            }

            teeth = wd;
        }

        // Familiar
        if(wd.familiar == true)
        {
            // Familiar slot, a plain toggle with no pose children. It is the last slot read by the
            // part flag, colour and texture passes, so its colour materials override those of
            // every other slot.
            if(familiar == wd)
            {
                // Unequip
                familiar.baseObj.SetActive(false);
                familiar = null;

                UnequipCheck(wd);
                return;
            }

            if (familiar != null)
            {
                familiar.baseObj.SetActive(false);
                UnequipCheck(familiar);
            }

            wd.baseObj.SetActive(true);
            familiar = wd;
        }

        // Body (full garments)
        if(wd.body == true)
        {
            // Body slot, a plain toggle. Its effect comes through BaseParts, which swaps the main
            // set for a mannequin or suit set according to the stored body's name.
            if(body == wd)
            {
                // Unequip
                body.baseObj.SetActive(false);
                body = null;

                UnequipCheck(wd);
                return;
            }

            // Replacing a body runs the refresh inside UnequipCheck once with no body, which
            // brings the main set back before the final refresh replaces it with the new body's
            // set.
            if (body != null)
            {
                body.baseObj.SetActive(false);
                UnequipCheck(body);
            }

            wd.baseObj.SetActive(true);
            body = wd;
        }

        // Break mode: every slot is emptied after the item is shown, so the refresh below rebuilds
        // the bare figure with default materials while the item objects stay visible. Items
        // therefore pile up, and the next equip of a visible item is caught by the visibility test
        // at the top.
        if (breakMe == true)
        {
            weapons = null;
            back = null;
            tail = null;
            bottom_Item = null;
            gloves = null;
            shirt = null;
            pants = null;
            tights = null;
            neck = null;
            shoes = null;
            lens = null;
            hat = null;
            hair = null;
            beard = null;
            mask = null;
            ears = null;
            eyebrows = null;
            glasses = null;
            teeth = null;
            familiar = null;
            nose = null;
            earrings = null;
            body = null;
        }

        // Refresh chain for the equip path: body pieces first, then the base, then the weapon
        // swap, then the materials. UnequipCheck runs the same four steps, with ColorChanger
        // before EPWRWeaponChanger.
        PartsRemover();
        BaseChanger();
        EPWRWeaponChanger();
        ColorChanger();
    }

    // Dynamic
    void UnequipCheck(WearablesData wd)
    {
        // Compares wd with every slot by reference and nulls each match, so an item stored under
        // several slot flags leaves all of them. Nothing is hidden here; callers hide the item
        // first. A null wd matches only empty slots, so only the refresh has any effect then.
        if (weapons == wd)
        {
            weapons = null;
        }
        if (back == wd)
        {
            back = null;
        }
        if (tail == wd)
        {
            tail = null;
        }
        if (bottom_Item == wd)
        {
            bottom_Item = null;
        }
        if (gloves == wd)
        {
            gloves = null;
        }
        if (shirt == wd)
        {
            shirt = null;
        }
        if (pants == wd)
        {
            pants = null;
        }
        if (tights == wd)
        {
            tights = null;
        }
        if (neck == wd)
        {
            neck = null;
        }
        if (shoes == wd)
        {
            shoes = null;
        }
        if (lens == wd)
        {
            lens = null;
        }
        if (hat == wd)
        {
            hat = null;
        }
        if (hair == wd)
        {
            hair = null;
        }
        if (beard == wd)
        {
            beard = null;
        }
        if (mask == wd)
        {
            mask = null;
        }
        if (ears == wd)
        {
            ears = null;
        }
        if (eyebrows == wd)
        {
            eyebrows = null;
        }
        if (glasses == wd)
        {
            glasses = null;
        }
        if (nose == wd)
        {
            nose = null;
        }
        if (teeth == wd)
        {
            teeth = null;
        }
        if (familiar == wd)
        {
            familiar = null;
        }
        // body and earrings are checked last; all twenty-three slots are covered.
        if(body == wd)
        {
            body = null;
        }
        if(earrings == wd)
        {
            earrings = null;
        }

        // Refresh after clearing. PartsRemover can call back into this method for a ghost ring, so
        // this chain can run nested inside another refresh.
        PartsRemover();
        BaseChanger();
        ColorChanger();
        EPWRWeaponChanger();
    }

    /// <summary>
    /// Rebuilds the default figure from the slots. All mannequin, suit and ghost pieces are
    /// switched off; then the main set of the current gender is switched on and adjusted for a gun,
    /// a dumbHead hat, a ghost ring, the body item and certain masks and hats. Part flags are not
    /// applied here; PartsRemover calls this method first and then hides the flagged pieces. Pieces
    /// of the other gender are not touched.
    /// </summary>
    void BaseParts()
    {
        // Mannequin
        mmaleTorso.SetActive(false);
        // The torso, both upper arms, lower arm and legs of both mannequin sets go off; the same
        // five pieces follow for each suit.
        mmaleTopArm.SetActive(false);
        mmaleTopArmShoot.SetActive(false);
        mmaleBotArm.SetActive(false);
        mmaleLegs.SetActive(false);
        mfemaleTorso.SetActive(false);
        mfemaleTopArm.SetActive(false);
        mfemaleTopArmShoot.SetActive(false);
        mfemaleBotArm.SetActive(false);
        mfemaleLegs.SetActive(false);

        // Green Fullsuit
        gfmaleTorso.SetActive(false);
        gfmaleTopArm.SetActive(false);
        gfmaleTopArmShoot.SetActive(false);
        gfmaleBotArm.SetActive(false);
        gfmaleLegs.SetActive(false);
        gffemaleTorso.SetActive(false);
        gffemaleTopArm.SetActive(false);
        gffemaleTopArmShoot.SetActive(false);
        gffemaleBotArm.SetActive(false);
        gffemaleLegs.SetActive(false);

        // Shadowsuit
        ssmaleTorso.SetActive(false);
        ssmaleTopArm.SetActive(false);
        ssmaleTopArmShoot.SetActive(false);
        ssmaleBotArm.SetActive(false);
        ssmaleLegs.SetActive(false);
        ssfemaleTorso.SetActive(false);
        ssfemaleTopArm.SetActive(false);
        ssfemaleTopArmShoot.SetActive(false);
        ssfemaleBotArm.SetActive(false);
        ssfemaleLegs.SetActive(false);

        // Lightsuit
        lsmaleTorso.SetActive(false);
        lsmaleTopArm.SetActive(false);
        lsmaleTopArmShoot.SetActive(false);
        lsmaleBotArm.SetActive(false);
        lsmaleLegs.SetActive(false);
        lsfemaleTorso.SetActive(false);
        lsfemaleTopArm.SetActive(false);
        lsfemaleTopArmShoot.SetActive(false);
        lsfemaleBotArm.SetActive(false);
        lsfemaleLegs.SetActive(false);

        // Ghost
        ghostHead.SetActive(false);
        // Each ghost set loses its head, torso, arms, pupils, eyeballs, eyebrows and dumb pieces
        // here, before a ghost branch below may show one set again.
        ghostTorso.SetActive(false);
        ghostTopArm.SetActive(false);
        ghostTopArmShoot.SetActive(false);
        ghostBotArm.SetActive(false);
        ghostPupils1.SetActive(false);
        ghostPupils2.SetActive(false);
        ghostEyeballs.SetActive(false);
        ghostEyebrows.SetActive(false);
        ghostDumb.SetActive(false);
        ghostDumbPupils1.SetActive(false);
        ghostDumbPupils2.SetActive(false);

        // Blue Ghost
        blueGhostHead.SetActive(false);
        blueGhostTorso.SetActive(false);
        blueGhostTopArm.SetActive(false);
        blueGhostTopArmShoot.SetActive(false);
        blueGhostBotArm.SetActive(false);
        blueGhostPupils1.SetActive(false);
        blueGhostPupils2.SetActive(false);
        blueGhostEyeballs.SetActive(false);
        blueGhostEyebrows.SetActive(false);
        blueGhostDumb.SetActive(false);
        blueGhostDumbPupils1.SetActive(false);
        blueGhostDumbPupils2.SetActive(false);

        // Purple Ghost
        purpleGhostHead.SetActive(false);
        purpleGhostTorso.SetActive(false);
        purpleGhostTopArm.SetActive(false);
        purpleGhostTopArmShoot.SetActive(false);
        purpleGhostBotArm.SetActive(false);
        purpleGhostPupils1.SetActive(false);
        purpleGhostPupils2.SetActive(false);
        purpleGhostEyeballs.SetActive(false);
        purpleGhostEyebrows.SetActive(false);
        purpleGhostDumb.SetActive(false);
        purpleGhostDumbPupils1.SetActive(false);
        purpleGhostDumbPupils2.SetActive(false);

        // Orange Ghost
        orangeGhostHead.SetActive(false);
        orangeGhostTorso.SetActive(false);
        orangeGhostTopArm.SetActive(false);
        orangeGhostTopArmShoot.SetActive(false);
        orangeGhostBotArm.SetActive(false);
        orangeGhostPupils1.SetActive(false);
        orangeGhostPupils2.SetActive(false);
        orangeGhostEyeballs.SetActive(false);
        orangeGhostEyebrows.SetActive(false);
        orangeGhostDumb.SetActive(false);
        orangeGhostDumbPupils1.SetActive(false);
        orangeGhostDumbPupils2.SetActive(false);

        // Male figure: main pieces on, then overrides in this order: gun arm, dumb head, ghost and
        // suit sets from gloves and body, and eyebrow removal for some masks and hats. A later
        // override wins, so when both apply, the body block after the gloves block decides the
        // final torso, arms and legs.
        if (female == false)
        {
            maleHead.SetActive(true);
            maleTorso.SetActive(true);
            maleTopArm.SetActive(true);
            maleBotArm.SetActive(true);
            maleLegs.SetActive(true);
            malePupils1.SetActive(true);
            malePupils2.SetActive(true);
            maleEyeballs.SetActive(true);
            maleEyebrows.SetActive(true);
            maleUndergarment.SetActive(true);

            // A gun raises the arm; PartsRemover may still hide both arms if an item flags topArm.
            if(weapons != null)
            {
                if(weapons.gun == true)
                {
                    maleTopArm.SetActive(false);
                    maleTopArmShoot.SetActive(true);
                }
            }

            // A dumbHead hat swaps the normal head and pupils for the dumb head and its pupils;
            // any other hat, or none, restores the normal ones.
            if (hat != null)
            {
                if (hat.dumbHead == true)
                {
                    maleDumb.SetActive(true);
                    maleDumbPupils1.SetActive(true);
                    maleDumbPupils2.SetActive(true);
                    maleHead.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                }
                else
                {
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                    maleHead.SetActive(true);
                    malePupils1.SetActive(true);
                    malePupils2.SetActive(true);
                }
            }
            else
            {
                maleDumb.SetActive(false);
                maleDumbPupils1.SetActive(false);
                maleDumbPupils2.SetActive(false);
                maleHead.SetActive(true);
                malePupils1.SetActive(true);
                malePupils2.SetActive(true);
            }

            /////////////
            /// Gloves
            /////////////
            if (gloves != null)
            {
                // Gloves with a body item: a plain, blue or purple ghost ring worn with one of the
                // four named bodies shows that body's male set instead of a ghost. The ghost
                // branches after it apply only when the body's name is none of the four.
                if (body != null)
                {
                    // && binds tighter than ||, so each clause pairs one ring name with this body
                    // name. For example, "Blue Ghost Ring" with "Mannequin Mask" matches the
                    // second clause.
                    if (gloves.name == "Ghost Ring" && body.name == "Mannequin Mask" || (gloves.name == "Blue Ghost Ring" && body.name == "Mannequin Mask") || (gloves.name == "Purple Ghost Ring" && body.name == "Mannequin Mask"))
                    {
                        // Mannequin Mask
                        mmaleTorso.SetActive(true);
                        mmaleTopArm.SetActive(true);
                        mmaleBotArm.SetActive(true);
                        mmaleLegs.SetActive(true);

                        // The set's own shoot arm replaces its idle arm for a gun.
                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                mmaleTopArm.SetActive(false);
                                mmaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        // The whole male set, alternates and shoot arm included, is hidden so that
                        // the mannequin pieces stand in for it; each override below ends with the
                        // same sixteen lines.
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Ghost Ring" && body.name == "Green Fullsuit" || (gloves.name == "Blue Ghost Ring" && body.name == "Green Fullsuit") || (gloves.name == "Purple Ghost Ring" && body.name == "Green Fullsuit"))
                    {
                        // Green Fullsuit
                        gfmaleTorso.SetActive(true);
                        // Same shape for the green suit: its pieces on, the shoot arm for a gun,
                        // the male set off.
                        gfmaleTopArm.SetActive(true);
                        gfmaleBotArm.SetActive(true);
                        gfmaleLegs.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                gfmaleTopArm.SetActive(false);
                                gfmaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Ghost Ring" && body.name == "Shadowsuit" || (gloves.name == "Blue Ghost Ring" && body.name == "Shadowsuit") || (gloves.name == "Purple Ghost Ring" && body.name == "Shadowsuit"))
                    {
                        //  Shadowsuit
                        ssmaleTorso.SetActive(true);
                        // For example, "Purple Ghost Ring" with "Shadowsuit" lands here, and the
                        // purple ghost branch below is skipped because that body name is excluded
                        // there.
                        ssmaleTopArm.SetActive(true);
                        ssmaleBotArm.SetActive(true);
                        ssmaleLegs.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                ssmaleTopArm.SetActive(false);
                                ssmaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Ghost Ring" && body.name == "Lightsuit" || (gloves.name == "Blue Ghost Ring" && body.name == "Lightsuit") || (gloves.name == "Purple Ghost Ring" && body.name == "Lightsuit"))
                    {
                        // Lightsuit
                        lsmaleTorso.SetActive(true);
                        // Lightsuit with a ring: same shape, with the lightsuit pieces switched
                        // on.
                        lsmaleTopArm.SetActive(true);
                        lsmaleBotArm.SetActive(true);
                        lsmaleLegs.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                lsmaleTopArm.SetActive(false);
                                lsmaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);
                    }
                    
                    // Ghost Ring
                    if (gloves.name == "Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode
                        ghostHead.SetActive(true);
                        // Ghost branch for the plain ring: the ghost set's body and face pieces
                        // come on, then the gun arm, the beard and the hat adjust it, and the male
                        // set goes off.
                        ghostTorso.SetActive(true);
                        ghostTopArm.SetActive(true);
                        ghostBotArm.SetActive(true);
                        ghostPupils1.SetActive(true);
                        ghostPupils2.SetActive(true);
                        ghostEyeballs.SetActive(true);
                        ghostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                ghostTopArm.SetActive(false);
                                ghostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            // A beard with diffHead swaps the ghost head for ghostCute; any other
                            // beard, or none, shows the plain head.
                            if (beard.diffHead == true)
                            {
                                ghostHead.SetActive(false);
                                ghostCute.SetActive(true);
                            }
                            else
                            {
                                ghostHead.SetActive(true);
                                ghostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            ghostHead.SetActive(true);
                            ghostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            // A dumbHead hat then shows the dumb head and pupils and hides the
                            // plain head and pupils. With a diffHead beard as well, ghostCute and
                            // the dumb head are both left on. With no hat, the dumb pieces stay
                            // off from the reset at the top.
                            if (hat.dumbHead == true)
                            {
                                ghostDumb.SetActive(true);
                                ghostDumbPupils1.SetActive(true);
                                ghostDumbPupils2.SetActive(true);
                                ghostHead.SetActive(false);
                                ghostPupils1.SetActive(false);
                                ghostPupils2.SetActive(false);
                            }
                            else
                            {
                                ghostDumb.SetActive(false);
                                ghostDumbPupils1.SetActive(false);
                                ghostDumbPupils2.SetActive(false);
                                ghostHead.SetActive(true);
                                ghostPupils1.SetActive(true);
                                ghostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        // Male set off, as in the suit branches.
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Blue Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode (BLUE)
                        blueGhostHead.SetActive(true);
                        // Blue ring: same sequence, on the blue ghost set.
                        blueGhostTorso.SetActive(true);
                        blueGhostTopArm.SetActive(true);
                        blueGhostBotArm.SetActive(true);
                        blueGhostPupils1.SetActive(true);
                        blueGhostPupils2.SetActive(true);
                        blueGhostEyeballs.SetActive(true);
                        blueGhostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                blueGhostTopArm.SetActive(false);
                                blueGhostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            if (beard.diffHead == true)
                            {
                                blueGhostHead.SetActive(false);
                                blueGhostCute.SetActive(true);
                            }
                            else
                            {
                                blueGhostHead.SetActive(true);
                                blueGhostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            blueGhostHead.SetActive(true);
                            blueGhostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            if (hat.dumbHead == true)
                            {
                                blueGhostDumb.SetActive(true);
                                blueGhostDumbPupils1.SetActive(true);
                                blueGhostDumbPupils2.SetActive(true);
                                blueGhostHead.SetActive(false);
                                blueGhostPupils1.SetActive(false);
                                blueGhostPupils2.SetActive(false);
                            }
                            else
                            {
                                blueGhostDumb.SetActive(false);
                                blueGhostDumbPupils1.SetActive(false);
                                blueGhostDumbPupils2.SetActive(false);
                                blueGhostHead.SetActive(true);
                                blueGhostPupils1.SetActive(true);
                                blueGhostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Purple Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode (PURPLE)
                        purpleGhostHead.SetActive(true);
                        // Purple ring: same sequence, on the purple ghost set.
                        purpleGhostTorso.SetActive(true);
                        purpleGhostTopArm.SetActive(true);
                        purpleGhostBotArm.SetActive(true);
                        purpleGhostPupils1.SetActive(true);
                        purpleGhostPupils2.SetActive(true);
                        purpleGhostEyeballs.SetActive(true);
                        purpleGhostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                purpleGhostTopArm.SetActive(false);
                                purpleGhostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            if (beard.diffHead == true)
                            {
                                purpleGhostHead.SetActive(false);
                                purpleGhostCute.SetActive(true);
                            }
                            else
                            {
                                purpleGhostHead.SetActive(true);
                                purpleGhostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            purpleGhostHead.SetActive(true);
                            purpleGhostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            if (hat.dumbHead == true)
                            {
                                purpleGhostDumb.SetActive(true);
                                purpleGhostDumbPupils1.SetActive(true);
                                purpleGhostDumbPupils2.SetActive(true);
                                purpleGhostHead.SetActive(false);
                                purpleGhostPupils1.SetActive(false);
                                purpleGhostPupils2.SetActive(false);
                            }
                            else
                            {
                                purpleGhostDumb.SetActive(false);
                                purpleGhostDumbPupils1.SetActive(false);
                                purpleGhostDumbPupils2.SetActive(false);
                                purpleGhostHead.SetActive(true);
                                purpleGhostPupils1.SetActive(true);
                                purpleGhostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Orange Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode (ORANGE)
                        orangeGhostHead.SetActive(true);
                        // Orange ring: same sequence. The orange ring is not in the ring-and-body
                        // tests above, so with one of the four named bodies no ghost set is shown
                        // and the body block below sets the figure.
                        orangeGhostTorso.SetActive(true);
                        orangeGhostTopArm.SetActive(true);
                        orangeGhostBotArm.SetActive(true);
                        orangeGhostPupils1.SetActive(true);
                        orangeGhostPupils2.SetActive(true);
                        orangeGhostEyeballs.SetActive(true);
                        orangeGhostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                orangeGhostTopArm.SetActive(false);
                                orangeGhostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            if (beard.diffHead == true)
                            {
                                orangeGhostHead.SetActive(false);
                                orangeGhostCute.SetActive(true);
                            }
                            else
                            {
                                orangeGhostHead.SetActive(true);
                                orangeGhostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            orangeGhostHead.SetActive(true);
                            orangeGhostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            if (hat.dumbHead == true)
                            {
                                orangeGhostDumb.SetActive(true);
                                orangeGhostDumbPupils1.SetActive(true);
                                orangeGhostDumbPupils2.SetActive(true);
                                orangeGhostHead.SetActive(false);
                                orangeGhostPupils1.SetActive(false);
                                orangeGhostPupils2.SetActive(false);
                            }
                            else
                            {
                                orangeGhostDumb.SetActive(false);
                                orangeGhostDumbPupils1.SetActive(false);
                                orangeGhostDumbPupils2.SetActive(false);
                                orangeGhostHead.SetActive(true);
                                orangeGhostPupils1.SetActive(true);
                                orangeGhostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        maleHead.SetActive(false);
                        maleTorso.SetActive(false);
                        maleTopArm.SetActive(false);
                        maleBotArm.SetActive(false);
                        maleLegs.SetActive(false);
                        malePupils1.SetActive(false);
                        malePupils2.SetActive(false);
                        maleEyeballs.SetActive(false);
                        maleEyebrows.SetActive(false);
                        maleUndergarment.SetActive(false);
                        maleCute.SetActive(false);
                        maleHoldBreath.SetActive(false);
                        maleTopArmShoot.SetActive(false);
                        maleDumb.SetActive(false);
                        maleDumbPupils1.SetActive(false);
                        maleDumbPupils2.SetActive(false);

                    }
                }
                else if (gloves.name == "Ghost Ring")
                {
                    //Ghost Mode
                    ghostHead.SetActive(true);
                    // Without a body item, each ring name maps straight to its ghost set, with the
                    // same beard and hat handling.
                    ghostTorso.SetActive(true);
                    ghostTopArm.SetActive(true);
                    ghostBotArm.SetActive(true);
                    ghostPupils1.SetActive(true);
                    ghostPupils2.SetActive(true);
                    ghostEyeballs.SetActive(true);
                    ghostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            ghostTopArm.SetActive(false);
                            ghostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            ghostHead.SetActive(false);
                            ghostCute.SetActive(true);
                        }
                        else
                        {
                            ghostHead.SetActive(true);
                            ghostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        ghostHead.SetActive(true);
                        ghostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            ghostDumb.SetActive(true);
                            ghostDumbPupils1.SetActive(true);
                            ghostDumbPupils2.SetActive(true);
                            ghostHead.SetActive(false);
                            ghostPupils1.SetActive(false);
                            ghostPupils2.SetActive(false);
                        }
                        else
                        {
                            ghostDumb.SetActive(false);
                            ghostDumbPupils1.SetActive(false);
                            ghostDumbPupils2.SetActive(false);
                            ghostHead.SetActive(true);
                            ghostPupils1.SetActive(true);
                            ghostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
                else if (gloves.name == "Blue Ghost Ring")
                {
                    //Ghost Mode (BLUE)
                    blueGhostHead.SetActive(true);
                    blueGhostTorso.SetActive(true);
                    blueGhostTopArm.SetActive(true);
                    blueGhostBotArm.SetActive(true);
                    blueGhostPupils1.SetActive(true);
                    blueGhostPupils2.SetActive(true);
                    blueGhostEyeballs.SetActive(true);
                    blueGhostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            blueGhostTopArm.SetActive(false);
                            blueGhostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            blueGhostHead.SetActive(false);
                            blueGhostCute.SetActive(true);
                        }
                        else
                        {
                            blueGhostHead.SetActive(true);
                            blueGhostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        blueGhostHead.SetActive(true);
                        blueGhostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            blueGhostDumb.SetActive(true);
                            blueGhostDumbPupils1.SetActive(true);
                            blueGhostDumbPupils2.SetActive(true);
                            blueGhostHead.SetActive(false);
                            blueGhostPupils1.SetActive(false);
                            blueGhostPupils2.SetActive(false);
                        }
                        else
                        {
                            blueGhostDumb.SetActive(false);
                            blueGhostDumbPupils1.SetActive(false);
                            blueGhostDumbPupils2.SetActive(false);
                            blueGhostHead.SetActive(true);
                            blueGhostPupils1.SetActive(true);
                            blueGhostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
                else if (gloves.name == "Purple Ghost Ring")
                {
                    //Ghost Mode (PURPLE)
                    purpleGhostHead.SetActive(true);
                    purpleGhostTorso.SetActive(true);
                    purpleGhostTopArm.SetActive(true);
                    purpleGhostBotArm.SetActive(true);
                    purpleGhostPupils1.SetActive(true);
                    purpleGhostPupils2.SetActive(true);
                    purpleGhostEyeballs.SetActive(true);
                    purpleGhostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            purpleGhostTopArm.SetActive(false);
                            purpleGhostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            purpleGhostHead.SetActive(false);
                            purpleGhostCute.SetActive(true);
                        }
                        else
                        {
                            purpleGhostHead.SetActive(true);
                            purpleGhostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        purpleGhostHead.SetActive(true);
                        purpleGhostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            purpleGhostDumb.SetActive(true);
                            purpleGhostDumbPupils1.SetActive(true);
                            purpleGhostDumbPupils2.SetActive(true);
                            purpleGhostHead.SetActive(false);
                            purpleGhostPupils1.SetActive(false);
                            purpleGhostPupils2.SetActive(false);
                        }
                        else
                        {
                            purpleGhostDumb.SetActive(false);
                            purpleGhostDumbPupils1.SetActive(false);
                            purpleGhostDumbPupils2.SetActive(false);
                            purpleGhostHead.SetActive(true);
                            purpleGhostPupils1.SetActive(true);
                            purpleGhostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
                else if (gloves.name == "Orange Ghost Ring")
                {
                    //Ghost Mode (ORANGE)
                    orangeGhostHead.SetActive(true);
                    orangeGhostTorso.SetActive(true);
                    orangeGhostTopArm.SetActive(true);
                    orangeGhostBotArm.SetActive(true);
                    orangeGhostPupils1.SetActive(true);
                    orangeGhostPupils2.SetActive(true);
                    orangeGhostEyeballs.SetActive(true);
                    orangeGhostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            orangeGhostTopArm.SetActive(false);
                            orangeGhostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            orangeGhostHead.SetActive(false);
                            orangeGhostCute.SetActive(true);
                        }
                        else
                        {
                            orangeGhostHead.SetActive(true);
                            orangeGhostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        orangeGhostHead.SetActive(true);
                        orangeGhostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            orangeGhostDumb.SetActive(true);
                            orangeGhostDumbPupils1.SetActive(true);
                            orangeGhostDumbPupils2.SetActive(true);
                            orangeGhostHead.SetActive(false);
                            orangeGhostPupils1.SetActive(false);
                            orangeGhostPupils2.SetActive(false);
                        }
                        else
                        {
                            orangeGhostDumb.SetActive(false);
                            orangeGhostDumbPupils1.SetActive(false);
                            orangeGhostDumbPupils2.SetActive(false);
                            orangeGhostHead.SetActive(true);
                            orangeGhostPupils1.SetActive(true);
                            orangeGhostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
            }

            /////////////
            /// Body
            /////////////
            if (body != null)
            {
                // Body items, matched by name. This block runs after the gloves block, so with a
                // ring and a suit the suit pieces are switched on a second time and the male set
                // is hidden again; a body with any other name changes nothing here.
                if (body.name == "Mannequin Mask")
                {
                    // Mannequin Mask
                    mmaleTorso.SetActive(true);
                    mmaleTopArm.SetActive(true);
                    mmaleBotArm.SetActive(true);
                    mmaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            mmaleTopArm.SetActive(false);
                            mmaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
                else if (body.name == "Green Fullsuit")
                {
                    // Green Fullsuit
                    gfmaleTorso.SetActive(true);
                    // Green Fullsuit body: its male pieces, with the shoot arm for a gun.
                    gfmaleTopArm.SetActive(true);
                    gfmaleBotArm.SetActive(true);
                    gfmaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            gfmaleTopArm.SetActive(false);
                            gfmaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
                else if (body.name == "Shadowsuit")
                {
                    // Shadowsuit
                    ssmaleTorso.SetActive(true);
                    ssmaleTopArm.SetActive(true);
                    ssmaleBotArm.SetActive(true);
                    ssmaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            ssmaleTopArm.SetActive(false);
                            ssmaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
                else if (body.name == "Lightsuit")
                {
                    // Lightsuit
                    lsmaleTorso.SetActive(true);
                    lsmaleTopArm.SetActive(true);
                    lsmaleBotArm.SetActive(true);
                    lsmaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            lsmaleTopArm.SetActive(false);
                            lsmaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    maleHead.SetActive(false);
                    maleTorso.SetActive(false);
                    maleTopArm.SetActive(false);
                    maleBotArm.SetActive(false);
                    maleLegs.SetActive(false);
                    malePupils1.SetActive(false);
                    malePupils2.SetActive(false);
                    maleEyeballs.SetActive(false);
                    maleEyebrows.SetActive(false);
                    maleUndergarment.SetActive(false);
                    maleCute.SetActive(false);
                    maleHoldBreath.SetActive(false);
                    maleTopArmShoot.SetActive(false);
                    maleDumb.SetActive(false);
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
            }

            // Mask no eyebrows
            if(mask != null)
            {
                // These mask names hide the male eyebrows, and the hat named "Alien In Head" does
                // the same below. PartsRemover does not switch eyebrows back on, so this holds
                // after the refresh.
                if(mask.name == "Dark Sprite Mask" || mask.name == "Pixel Head" || mask.name == "Turtle Mask" || mask.name == "Skull Mask" ||
                    mask.name == "Bunnynator Mask" || mask.name == "Pixel Head" || mask.name == "Flaming Mask")
                {
                    maleEyebrows.SetActive(false);
                }
            }

            // Alien in head no brows
            if(hat!=null)
            {
                // Exact name test on the worn hat.
                if (hat.name == "Alien In Head") maleEyebrows.SetActive(false);
            }

        }
        else
        {
            // Female figure: the same sequence as the male branch on the female set, which adds
            // the eyelash and the built-in shirt piece.
            femaleHead.SetActive(true);
            femaleTorso.SetActive(true);
            femaleTopArm.SetActive(true);
            femaleBotArm.SetActive(true);
            femaleLegs.SetActive(true);
            femalePupils1.SetActive(true);
            femalePupils2.SetActive(true);
            femaleEyeballs.SetActive(true);
            femaleEyebrows.SetActive(true);
            femaleEyelash.SetActive(true);
            femaleUndergarment.SetActive(true);
            femaleShirt.SetActive(true);

            // A gun raises the female arm.
            if (weapons != null)
            {
                if (weapons.gun == true)
                {
                    femaleTopArm.SetActive(false);
                    femaleTopArmShoot.SetActive(true);
                }
            }

            // As in the male branch, the dumb-head parts are switched off when no hat is worn.
            if (hat != null)
            {
                // Dumb head for a dumbHead hat, normal head and pupils otherwise.
                if (hat.dumbHead == true)
                {
                    femaleDumb.SetActive(true);
                    femaleDumbPupils1.SetActive(true);
                    femaleDumbPupils2.SetActive(true);
                    femaleHead.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                }
                else
                {
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                    femaleHead.SetActive(true);
                    femalePupils1.SetActive(true);
                    femalePupils2.SetActive(true);
                }
            }
            else
            {
                // femaleHead and the pupils stay on from the top of this branch.
                femaleDumb.SetActive(false);
                femaleDumbPupils1.SetActive(false);
                femaleDumbPupils2.SetActive(false);
            }

            /////////////
            /// Gloves
            /////////////
            if (gloves != null)
            {
                // Ring-and-body pairs for a female figure show the female mannequin or suit set;
                // the tests are identical to the male ones.
                if (body != null)
                {
                    if (gloves.name == "Ghost Ring" && body.name == "Mannequin Mask" || (gloves.name == "Blue Ghost Ring" && body.name == "Mannequin Mask") || (gloves.name == "Purple Ghost Ring" && body.name == "Mannequin Mask"))
                    {
                        // Mannequin Mask
                        mfemaleTorso.SetActive(true);
                        mfemaleTopArm.SetActive(true);
                        mfemaleBotArm.SetActive(true);
                        mfemaleLegs.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                mfemaleTopArm.SetActive(false);
                                mfemaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        // The female set has eighteen fields, and each override hides all of them.
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Ghost Ring" && body.name == "Green Fullsuit" || (gloves.name == "Blue Ghost Ring" && body.name == "Green Fullsuit") || (gloves.name == "Purple Ghost Ring" && body.name == "Green Fullsuit"))
                    {
                        // Green Fullsuit
                        gffemaleTorso.SetActive(true);
                        gffemaleTopArm.SetActive(true);
                        gffemaleBotArm.SetActive(true);
                        gffemaleLegs.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                gffemaleTopArm.SetActive(false);
                                gffemaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Ghost Ring" && body.name == "Shadowsuit" || (gloves.name == "Blue Ghost Ring" && body.name == "Shadowsuit") || (gloves.name == "Purple Ghost Ring" && body.name == "Shadowsuit"))
                    {
                        //  Shadowsuit
                        ssfemaleTorso.SetActive(true);
                        ssfemaleTopArm.SetActive(true);
                        ssfemaleBotArm.SetActive(true);
                        ssfemaleLegs.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                ssfemaleTopArm.SetActive(false);
                                ssfemaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Ghost Ring" && body.name == "Lightsuit" || (gloves.name == "Blue Ghost Ring" && body.name == "Lightsuit") || (gloves.name == "Purple Ghost Ring" && body.name == "Lightsuit"))
                    {
                        // Lightsuit
                        lsfemaleTorso.SetActive(true);
                        lsfemaleTopArm.SetActive(true);
                        lsfemaleBotArm.SetActive(true);
                        lsfemaleLegs.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                lsfemaleTopArm.SetActive(false);
                                lsfemaleTopArmShoot.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                    
                    // Ghost Ring
                    if (gloves.name == "Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode
                        ghostHead.SetActive(true);
                        // The ghost sets are shared by both genders; this branch shows the same
                        // ghost pieces as the male one and hides the female set.
                        ghostTorso.SetActive(true);
                        ghostTopArm.SetActive(true);
                        ghostBotArm.SetActive(true);
                        ghostPupils1.SetActive(true);
                        ghostPupils2.SetActive(true);
                        ghostEyeballs.SetActive(true);
                        ghostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                ghostTopArm.SetActive(false);
                                ghostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            // The beard and the hat adjust the ghost head exactly as they do for a
                            // male figure.
                            if (beard.diffHead == true)
                            {
                                ghostHead.SetActive(false);
                                ghostCute.SetActive(true);
                            }
                            else
                            {
                                ghostHead.SetActive(true);
                                ghostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            ghostHead.SetActive(true);
                            ghostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            if (hat.dumbHead == true)
                            {
                                ghostDumb.SetActive(true);
                                ghostDumbPupils1.SetActive(true);
                                ghostDumbPupils2.SetActive(true);
                                ghostHead.SetActive(false);
                                ghostPupils1.SetActive(false);
                                ghostPupils2.SetActive(false);
                            }
                            else
                            {
                                ghostDumb.SetActive(false);
                                ghostDumbPupils1.SetActive(false);
                                ghostDumbPupils2.SetActive(false);
                                ghostHead.SetActive(true);
                                ghostPupils1.SetActive(true);
                                ghostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Blue Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode (BLUE)
                        blueGhostHead.SetActive(true);
                        blueGhostTorso.SetActive(true);
                        blueGhostTopArm.SetActive(true);
                        blueGhostBotArm.SetActive(true);
                        blueGhostPupils1.SetActive(true);
                        blueGhostPupils2.SetActive(true);
                        blueGhostEyeballs.SetActive(true);
                        blueGhostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                blueGhostTopArm.SetActive(false);
                                blueGhostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            if (beard.diffHead == true)
                            {
                                blueGhostHead.SetActive(false);
                                blueGhostCute.SetActive(true);
                            }
                            else
                            {
                                blueGhostHead.SetActive(true);
                                blueGhostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            blueGhostHead.SetActive(true);
                            blueGhostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            if (hat.dumbHead == true)
                            {
                                blueGhostDumb.SetActive(true);
                                blueGhostDumbPupils1.SetActive(true);
                                blueGhostDumbPupils2.SetActive(true);
                                blueGhostHead.SetActive(false);
                                blueGhostPupils1.SetActive(false);
                                blueGhostPupils2.SetActive(false);
                            }
                            else
                            {
                                blueGhostDumb.SetActive(false);
                                blueGhostDumbPupils1.SetActive(false);
                                blueGhostDumbPupils2.SetActive(false);
                                blueGhostHead.SetActive(true);
                                blueGhostPupils1.SetActive(true);
                                blueGhostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Purple Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode (PURPLE)
                        purpleGhostHead.SetActive(true);
                        purpleGhostTorso.SetActive(true);
                        purpleGhostTopArm.SetActive(true);
                        purpleGhostBotArm.SetActive(true);
                        purpleGhostPupils1.SetActive(true);
                        purpleGhostPupils2.SetActive(true);
                        purpleGhostEyeballs.SetActive(true);
                        purpleGhostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                purpleGhostTopArm.SetActive(false);
                                purpleGhostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            if (beard.diffHead == true)
                            {
                                purpleGhostHead.SetActive(false);
                                purpleGhostCute.SetActive(true);
                            }
                            else
                            {
                                purpleGhostHead.SetActive(true);
                                purpleGhostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            purpleGhostHead.SetActive(true);
                            purpleGhostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            if (hat.dumbHead == true)
                            {
                                purpleGhostDumb.SetActive(true);
                                purpleGhostDumbPupils1.SetActive(true);
                                purpleGhostDumbPupils2.SetActive(true);
                                purpleGhostHead.SetActive(false);
                                purpleGhostPupils1.SetActive(false);
                                purpleGhostPupils2.SetActive(false);
                            }
                            else
                            {
                                purpleGhostDumb.SetActive(false);
                                purpleGhostDumbPupils1.SetActive(false);
                                purpleGhostDumbPupils2.SetActive(false);
                                purpleGhostHead.SetActive(true);
                                purpleGhostPupils1.SetActive(true);
                                purpleGhostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                    else if (gloves.name == "Orange Ghost Ring" && body.name != "Mannequin Mask" && body.name != "Green Fullsuit" && body.name != "Shadowsuit" && body.name != "Lightsuit")
                    {
                        //Ghost Mode (ORANGE)
                        orangeGhostHead.SetActive(true);
                        orangeGhostTorso.SetActive(true);
                        orangeGhostTopArm.SetActive(true);
                        orangeGhostBotArm.SetActive(true);
                        orangeGhostPupils1.SetActive(true);
                        orangeGhostPupils2.SetActive(true);
                        orangeGhostEyeballs.SetActive(true);
                        orangeGhostEyebrows.SetActive(true);

                        if (weapons != null)
                        {
                            if (weapons.gun == true)
                            {
                                orangeGhostTopArm.SetActive(false);
                                orangeGhostTopArmShoot.SetActive(true);
                            }
                        }

                        // Beard Check
                        if (beard != null)
                        {
                            if (beard.diffHead == true)
                            {
                                orangeGhostHead.SetActive(false);
                                orangeGhostCute.SetActive(true);
                            }
                            else
                            {
                                orangeGhostHead.SetActive(true);
                                orangeGhostCute.SetActive(false);
                            }
                        }
                        else
                        {
                            orangeGhostHead.SetActive(true);
                            orangeGhostCute.SetActive(false);
                        }

                        // Hat Check
                        if (hat != null)
                        {
                            if (hat.dumbHead == true)
                            {
                                orangeGhostDumb.SetActive(true);
                                orangeGhostDumbPupils1.SetActive(true);
                                orangeGhostDumbPupils2.SetActive(true);
                                orangeGhostHead.SetActive(false);
                                orangeGhostPupils1.SetActive(false);
                                orangeGhostPupils2.SetActive(false);
                            }
                            else
                            {
                                orangeGhostDumb.SetActive(false);
                                orangeGhostDumbPupils1.SetActive(false);
                                orangeGhostDumbPupils2.SetActive(false);
                                orangeGhostHead.SetActive(true);
                                orangeGhostPupils1.SetActive(true);
                                orangeGhostPupils2.SetActive(true);
                            }
                        }

                        // default off
                        femaleHead.SetActive(false);
                        femaleTorso.SetActive(false);
                        femaleTopArm.SetActive(false);
                        femaleBotArm.SetActive(false);
                        femaleLegs.SetActive(false);
                        femalePupils1.SetActive(false);
                        femalePupils2.SetActive(false);
                        femaleEyeballs.SetActive(false);
                        femaleEyebrows.SetActive(false);
                        femaleEyelash.SetActive(false);
                        femaleUndergarment.SetActive(false);
                        femaleShirt.SetActive(false);
                        femaleCute.SetActive(false);
                        femaleHoldBreath.SetActive(false);
                        femaleTopArmShoot.SetActive(false);
                        femaleDumb.SetActive(false);
                        femaleDumbPupils1.SetActive(false);
                        femaleDumbPupils2.SetActive(false);
                    }
                }
                else if (gloves.name == "Ghost Ring")
                {
                    //Ghost Mode
                    ghostHead.SetActive(true);
                    // Female rings without a body item, each mapped straight to its ghost set.
                    ghostTorso.SetActive(true);
                    ghostTopArm.SetActive(true);
                    ghostBotArm.SetActive(true);
                    ghostPupils1.SetActive(true);
                    ghostPupils2.SetActive(true);
                    ghostEyeballs.SetActive(true);
                    ghostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            ghostTopArm.SetActive(false);
                            ghostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            ghostHead.SetActive(false);
                            ghostCute.SetActive(true);
                        }
                        else
                        {
                            ghostHead.SetActive(true);
                            ghostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        ghostHead.SetActive(true);
                        ghostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            ghostDumb.SetActive(true);
                            ghostDumbPupils1.SetActive(true);
                            ghostDumbPupils2.SetActive(true);
                            ghostHead.SetActive(false);
                            ghostPupils1.SetActive(false);
                            ghostPupils2.SetActive(false);
                        }
                        else
                        {
                            ghostDumb.SetActive(false);
                            ghostDumbPupils1.SetActive(false);
                            ghostDumbPupils2.SetActive(false);
                            ghostHead.SetActive(true);
                            ghostPupils1.SetActive(true);
                            ghostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
                else if (gloves.name == "Blue Ghost Ring")
                {
                    //Ghost Mode (BLUE)
                    blueGhostHead.SetActive(true);
                    blueGhostTorso.SetActive(true);
                    blueGhostTopArm.SetActive(true);
                    blueGhostBotArm.SetActive(true);
                    blueGhostPupils1.SetActive(true);
                    blueGhostPupils2.SetActive(true);
                    blueGhostEyeballs.SetActive(true);
                    blueGhostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            blueGhostTopArm.SetActive(false);
                            blueGhostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            blueGhostHead.SetActive(false);
                            blueGhostCute.SetActive(true);
                        }
                        else
                        {
                            blueGhostHead.SetActive(true);
                            blueGhostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        blueGhostHead.SetActive(true);
                        blueGhostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            blueGhostDumb.SetActive(true);
                            blueGhostDumbPupils1.SetActive(true);
                            blueGhostDumbPupils2.SetActive(true);
                            blueGhostHead.SetActive(false);
                            blueGhostPupils1.SetActive(false);
                            blueGhostPupils2.SetActive(false);
                        }
                        else
                        {
                            blueGhostDumb.SetActive(false);
                            blueGhostDumbPupils1.SetActive(false);
                            blueGhostDumbPupils2.SetActive(false);
                            blueGhostHead.SetActive(true);
                            blueGhostPupils1.SetActive(true);
                            blueGhostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
                else if (gloves.name == "Purple Ghost Ring")
                {
                    //Ghost Mode (PURPLE)
                    purpleGhostHead.SetActive(true);
                    purpleGhostTorso.SetActive(true);
                    purpleGhostTopArm.SetActive(true);
                    purpleGhostBotArm.SetActive(true);
                    purpleGhostPupils1.SetActive(true);
                    purpleGhostPupils2.SetActive(true);
                    purpleGhostEyeballs.SetActive(true);
                    purpleGhostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            purpleGhostTopArm.SetActive(false);
                            purpleGhostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            purpleGhostHead.SetActive(false);
                            purpleGhostCute.SetActive(true);
                        }
                        else
                        {
                            purpleGhostHead.SetActive(true);
                            purpleGhostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        purpleGhostHead.SetActive(true);
                        purpleGhostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            purpleGhostDumb.SetActive(true);
                            purpleGhostDumbPupils1.SetActive(true);
                            purpleGhostDumbPupils2.SetActive(true);
                            purpleGhostHead.SetActive(false);
                            purpleGhostPupils1.SetActive(false);
                            purpleGhostPupils2.SetActive(false);
                        }
                        else
                        {
                            purpleGhostDumb.SetActive(false);
                            purpleGhostDumbPupils1.SetActive(false);
                            purpleGhostDumbPupils2.SetActive(false);
                            purpleGhostHead.SetActive(true);
                            purpleGhostPupils1.SetActive(true);
                            purpleGhostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
                else if (gloves.name == "Orange Ghost Ring")
                {
                    //Ghost Mode (ORANGE)
                    orangeGhostHead.SetActive(true);
                    orangeGhostTorso.SetActive(true);
                    orangeGhostTopArm.SetActive(true);
                    orangeGhostBotArm.SetActive(true);
                    orangeGhostPupils1.SetActive(true);
                    orangeGhostPupils2.SetActive(true);
                    orangeGhostEyeballs.SetActive(true);
                    orangeGhostEyebrows.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            orangeGhostTopArm.SetActive(false);
                            orangeGhostTopArmShoot.SetActive(true);
                        }
                    }

                    // Beard Check
                    if (beard != null)
                    {
                        if (beard.diffHead == true)
                        {
                            orangeGhostHead.SetActive(false);
                            orangeGhostCute.SetActive(true);
                        }
                        else
                        {
                            orangeGhostHead.SetActive(true);
                            orangeGhostCute.SetActive(false);
                        }
                    }
                    else
                    {
                        orangeGhostHead.SetActive(true);
                        orangeGhostCute.SetActive(false);
                    }

                    // Hat Check
                    if (hat != null)
                    {
                        if (hat.dumbHead == true)
                        {
                            orangeGhostDumb.SetActive(true);
                            orangeGhostDumbPupils1.SetActive(true);
                            orangeGhostDumbPupils2.SetActive(true);
                            orangeGhostHead.SetActive(false);
                            orangeGhostPupils1.SetActive(false);
                            orangeGhostPupils2.SetActive(false);
                        }
                        else
                        {
                            orangeGhostDumb.SetActive(false);
                            orangeGhostDumbPupils1.SetActive(false);
                            orangeGhostDumbPupils2.SetActive(false);
                            orangeGhostHead.SetActive(true);
                            orangeGhostPupils1.SetActive(true);
                            orangeGhostPupils2.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
            }

            /////////////
            /// Body
            /////////////
            if (body != null)
            {
                // Female body block, running after the gloves block as it does for the male
                // figure.
                if (body.name == "Mannequin Mask")
                {
                    // Mannequin Mask
                    mfemaleTorso.SetActive(true);
                    mfemaleTopArm.SetActive(true);
                    mfemaleBotArm.SetActive(true);
                    mfemaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            mfemaleTopArm.SetActive(false);
                            mfemaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
                else if (body.name == "Green Fullsuit")
                {
                    // Green Fullsuit
                    gffemaleTorso.SetActive(true);
                    gffemaleTopArm.SetActive(true);
                    gffemaleBotArm.SetActive(true);
                    gffemaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            gffemaleTopArm.SetActive(false);
                            gffemaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
                else if (body.name == "Shadowsuit")
                {
                    // Shadowsuit
                    ssfemaleTorso.SetActive(true);
                    ssfemaleTopArm.SetActive(true);
                    ssfemaleBotArm.SetActive(true);
                    ssfemaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            ssfemaleTopArm.SetActive(false);
                            ssfemaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
                else if (body.name == "Lightsuit")
                {
                    // Lightsuit
                    lsfemaleTorso.SetActive(true);
                    lsfemaleTopArm.SetActive(true);
                    lsfemaleBotArm.SetActive(true);
                    lsfemaleLegs.SetActive(true);

                    if (weapons != null)
                    {
                        if (weapons.gun == true)
                        {
                            lsfemaleTopArm.SetActive(false);
                            lsfemaleTopArmShoot.SetActive(true);
                        }
                    }

                    // default off
                    femaleHead.SetActive(false);
                    femaleTorso.SetActive(false);
                    femaleTopArm.SetActive(false);
                    femaleBotArm.SetActive(false);
                    femaleLegs.SetActive(false);
                    femalePupils1.SetActive(false);
                    femalePupils2.SetActive(false);
                    femaleEyeballs.SetActive(false);
                    femaleEyebrows.SetActive(false);
                    femaleEyelash.SetActive(false);
                    femaleUndergarment.SetActive(false);
                    femaleShirt.SetActive(false);
                    femaleCute.SetActive(false);
                    femaleHoldBreath.SetActive(false);
                    femaleTopArmShoot.SetActive(false);
                    femaleDumb.SetActive(false);
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
            }

            // Shirt
            if (shirt != null)
            {
                // Any shirt item hides the built-in femaleShirt; without one it stays on from the
                // top of this branch unless an override hid it.
                femaleShirt.SetActive(false);
            }

            // Mask no eyebrows
            if (mask != null)
            {
                // Eyebrows are hidden for the listed masks, as for a male figure.
                if (mask.name == "Dark Sprite Mask" || mask.name == "Pixel Head" || mask.name == "Turtle Mask" || mask.name == "Skull Mask" ||
                    mask.name == "Bunnynator Mask" || mask.name == "Pixel Head" || mask.name == "Flaming Mask")
                {
                    femaleEyebrows.SetActive(false);
                }
            }

            // Alien in head no brows
            if (hat != null)
            {
                if (hat.name == "Alien In Head") femaleEyebrows.SetActive(false);
            }
        }
    }

    // Remove removed parts with just a checker and one go through
    void PartsRemover()
    {
        // Starts from BaseParts so that the result depends only on the current slots, then ORs the
        // part flags of the tracked slots and hides each flagged part in every set of the current
        // gender. For example, a hat with head set and a shirt with torso set give head and torso
        // true, hiding the plain, ghost and dumb heads and every torso, whichever set BaseParts
        // left showing.
        BaseParts(); // base setting

        // One flag per body part, set when any slot's item asks for that part.
        bool head = false;
        bool torso = false;
        bool topArm = false;
        bool botArm = false;
        bool legs = false;
        bool eyeball = false;
        bool pupils = false;
        bool underGarment = false;
        // removeEyebrows comes only from the eyebrows slot.
        bool removeEyebrows = false;

        // check which to remove first
        if (weapons != null)
        {
            // Flags only ever turn on, so the order of the slots does not matter. The nose,
            // earrings and body slots are not gathered.
            if (weapons.head) head = true;
            if (weapons.torso) torso = true;
            if (weapons.topArm) topArm = true;
            if (weapons.botArm) botArm = true;
            if (weapons.legs) legs = true;
            if (weapons.eyeball) eyeball = true;
            if (weapons.pupils) pupils = true;
            if (weapons.underGarment) underGarment = true;
        }
        if (back != null)
        {
            if (back.head) head = true;
            if (back.torso) torso = true;
            if (back.topArm) topArm = true;
            if (back.botArm) botArm = true;
            if (back.legs) legs = true;
            if (back.eyeball) eyeball = true;
            if (back.pupils) pupils = true;
            if (back.underGarment) underGarment = true;
        }
        if (tail != null)
        {
            if (tail.head) head = true;
            if (tail.torso) torso = true;
            if (tail.topArm) topArm = true;
            if (tail.botArm) botArm = true;
            if (tail.legs) legs = true;
            if (tail.eyeball) eyeball = true;
            if (tail.pupils) pupils = true;
            if (tail.underGarment) underGarment = true;
        }
        if (bottom_Item != null)
        {
            if (bottom_Item.head) head = true;
            if (bottom_Item.torso) torso = true;
            if (bottom_Item.topArm) topArm = true;
            if (bottom_Item.botArm) botArm = true;
            if (bottom_Item.legs) legs = true;
            if (bottom_Item.eyeball) eyeball = true;
            if (bottom_Item.pupils) pupils = true;
            if (bottom_Item.underGarment) underGarment = true;
        }
        if (gloves != null)
        {
            if (gloves.head) head = true;
            if (gloves.torso) torso = true;
            if (gloves.topArm) topArm = true;
            if (gloves.botArm) botArm = true;
            if (gloves.legs) legs = true;
            if (gloves.eyeball) eyeball = true;
            if (gloves.pupils) pupils = true;
            if (gloves.underGarment) underGarment = true;
        }
        if (shirt != null)
        {
            if (shirt.head) head = true;
            if (shirt.torso) torso = true;
            if (shirt.topArm) topArm = true;
            if (shirt.botArm) botArm = true;
            if (shirt.legs) legs = true;
            if (shirt.eyeball) eyeball = true;
            if (shirt.pupils) pupils = true;
            if (shirt.underGarment) underGarment = true;
        }
        if (pants != null)
        {
            if (pants.head) head = true;
            if (pants.torso) torso = true;
            if (pants.topArm) topArm = true;
            if (pants.botArm) botArm = true;
            if (pants.legs) legs = true;
            if (pants.eyeball) eyeball = true;
            if (pants.pupils) pupils = true;
            if (pants.underGarment) underGarment = true;
        }
        if (tights != null)
        {
            if (tights.head) head = true;
            if (tights.torso) torso = true;
            if (tights.topArm) topArm = true;
            if (tights.botArm) botArm = true;
            if (tights.legs) legs = true;
            if (tights.eyeball) eyeball = true;
            if (tights.pupils) pupils = true;
            if (tights.underGarment) underGarment = true;
        }
        if (neck != null)
        {
            if (neck.head) head = true;
            if (neck.torso) torso = true;
            if (neck.topArm) topArm = true;
            if (neck.botArm) botArm = true;
            if (neck.legs) legs = true;
            if (neck.eyeball) eyeball = true;
            if (neck.pupils) pupils = true;
            if (neck.underGarment) underGarment = true;
        }
        if (shoes != null)
        {
            if (shoes.head) head = true;
            if (shoes.torso) torso = true;
            if (shoes.topArm) topArm = true;
            if (shoes.botArm) botArm = true;
            if (shoes.legs) legs = true;
            if (shoes.eyeball) eyeball = true;
            if (shoes.pupils) pupils = true;
            if (shoes.underGarment) underGarment = true;
        }
        if (lens != null)
        {
            if (lens.head) head = true;
            if (lens.torso) torso = true;
            if (lens.topArm) topArm = true;
            if (lens.botArm) botArm = true;
            if (lens.legs) legs = true;
            if (lens.eyeball) eyeball = true;
            if (lens.pupils) pupils = true;
            if (lens.underGarment) underGarment = true;
        }
        if (hat != null)
        {
            if (hat.head) head = true;
            if (hat.torso) torso = true;
            if (hat.topArm) topArm = true;
            if (hat.botArm) botArm = true;
            if (hat.legs) legs = true;
            if (hat.eyeball) eyeball = true;
            if (hat.pupils) pupils = true;
            if (hat.underGarment) underGarment = true;
        }
        if (hair != null)
        {
            if (hair.head) head = true;
            if (hair.torso) torso = true;
            if (hair.topArm) topArm = true;
            if (hair.botArm) botArm = true;
            if (hair.legs) legs = true;
            if (hair.eyeball) eyeball = true;
            if (hair.pupils) pupils = true;
            if (hair.underGarment) underGarment = true;
        }
        if (beard != null)
        {
            if (beard.head) head = true;
            if (beard.torso) torso = true;
            if (beard.topArm) topArm = true;
            if (beard.botArm) botArm = true;
            if (beard.legs) legs = true;
            if (beard.eyeball) eyeball = true;
            if (beard.pupils) pupils = true;
            if (beard.underGarment) underGarment = true;
        }
        if (mask != null)
        {
            if (mask.head) head = true;
            if (mask.torso) torso = true;
            if (mask.topArm) topArm = true;
            if (mask.botArm) botArm = true;
            if (mask.legs) legs = true;
            if (mask.eyeball) eyeball = true;
            if (mask.pupils) pupils = true;
            if (mask.underGarment) underGarment = true;
        }
        if (ears != null)
        {
            if (ears.head) head = true;
            if (ears.torso) torso = true;
            if (ears.topArm) topArm = true;
            if (ears.botArm) botArm = true;
            if (ears.legs) legs = true;
            if (ears.eyeball) eyeball = true;
            if (ears.pupils) pupils = true;
            if (ears.underGarment) underGarment = true;
        }
        if (eyebrows != null)
        {
            if (eyebrows.head) head = true;
            if (eyebrows.torso) torso = true;
            if (eyebrows.topArm) topArm = true;
            if (eyebrows.botArm) botArm = true;
            if (eyebrows.legs) legs = true;
            if (eyebrows.eyeball) eyeball = true;
            if (eyebrows.pupils) pupils = true;
            if (eyebrows.underGarment) underGarment = true;
            // The one extra flag read in this pass.
            if (eyebrows.removeEyebrows) removeEyebrows = true;
        }
        if (glasses != null)
        {
            if (glasses.head) head = true;
            if (glasses.torso) torso = true;
            if (glasses.topArm) topArm = true;
            if (glasses.botArm) botArm = true;
            if (glasses.legs) legs = true;
            if (glasses.eyeball) eyeball = true;
            if (glasses.pupils) pupils = true;
            if (glasses.underGarment) underGarment = true;
        }
        if (teeth != null)
        {
            if (teeth.head) head = true;
            if (teeth.torso) torso = true;
            if (teeth.topArm) topArm = true;
            if (teeth.botArm) botArm = true;
            if (teeth.legs) legs = true;
            if (teeth.eyeball) eyeball = true;
            if (teeth.pupils) pupils = true;
            if (teeth.underGarment) underGarment = true;
        }
        if (familiar != null)
        {
            if (familiar.head) head = true;
            if (familiar.torso) torso = true;
            if (familiar.topArm) topArm = true;
            if (familiar.botArm) botArm = true;
            if (familiar.legs) legs = true;
            if (familiar.eyeball) eyeball = true;
            if (familiar.pupils) pupils = true;
            if (familiar.underGarment) underGarment = true;
        }

        // remove check
        if (female == false)
        {
            // Male hiding: each flag covers the matching piece in the male, mannequin, suit and
            // ghost sets wherever that set has one.
            if (head == true)
            {
                // The head flag hides the plain and dumb heads of the male set and all four ghost
                // sets; maleCute and maleHoldBreath are left to the beard control below.
                maleHead.SetActive(false);
                ghostHead.SetActive(false);
                blueGhostHead.SetActive(false);
                maleDumb.SetActive(false);
                ghostDumb.SetActive(false);
                purpleGhostHead.SetActive(false);
                blueGhostDumb.SetActive(false);
                purpleGhostDumb.SetActive(false);
                orangeGhostHead.SetActive(false);
                orangeGhostDumb.SetActive(false);
            }
            if (torso == true)
            {
                maleTorso.SetActive(false);
                ghostTorso.SetActive(false);
                blueGhostTorso.SetActive(false);
                mmaleTorso.SetActive(false);
                gfmaleTorso.SetActive(false);
                purpleGhostTorso.SetActive(false);
                ssmaleTorso.SetActive(false);
                lsmaleTorso.SetActive(false);
                orangeGhostTorso.SetActive(false);
            }
            // Both the idle and the shoot upper arms of every set go off.
            if (topArm == true)
            {
                maleTopArm.SetActive(false);
                maleTopArmShoot.SetActive(false);
                ghostTopArm.SetActive(false);
                ghostTopArmShoot.SetActive(false);
                blueGhostTopArm.SetActive(false);
                blueGhostTopArmShoot.SetActive(false);
                mmaleTopArm.SetActive(false);
                mmaleTopArmShoot.SetActive(false);
                gfmaleTopArm.SetActive(false);
                gfmaleTopArmShoot.SetActive(false);
                purpleGhostTopArm.SetActive(false);
                purpleGhostTopArmShoot.SetActive(false);
                ssmaleTopArm.SetActive(false);
                ssmaleTopArmShoot.SetActive(false);
                lsmaleTopArm.SetActive(false);
                lsmaleTopArmShoot.SetActive(false);
                orangeGhostTopArm.SetActive(false);
                orangeGhostTopArmShoot.SetActive(false);
            }
            if (botArm == true)
            {
                maleBotArm.SetActive(false);
                ghostBotArm.SetActive(false);
                blueGhostBotArm.SetActive(false);
                mmaleBotArm.SetActive(false);
                gfmaleBotArm.SetActive(false);
                purpleGhostBotArm.SetActive(false);
                ssmaleBotArm.SetActive(false);
                lsmaleBotArm.SetActive(false);
                orangeGhostBotArm.SetActive(false);
            }
            // Ghost sets have no legs, so only the male, mannequin and suit legs are listed.
            if (legs == true)
            {
                maleLegs.SetActive(false);
                mmaleLegs.SetActive(false);
                gfmaleLegs.SetActive(false);
                ssmaleLegs.SetActive(false);
                lsmaleLegs.SetActive(false);
            }
            // Eyeballs are hidden in the male set only; ghost eyeballs are unaffected.
            if (eyeball == true) maleEyeballs.SetActive(false);
            // Pupils include the dumb pupils; ghost pupils are unaffected.
            if (pupils == true)
            {
                malePupils1.SetActive(false);
                malePupils2.SetActive(false);
                maleDumbPupils1.SetActive(false);
                maleDumbPupils2.SetActive(false);
            }
            // For a male figure the undergarment is a single piece.
            if (underGarment == true) maleUndergarment.SetActive(false);
            // Eyebrows of the male set and all four ghost sets.
            if (removeEyebrows == true)
            {
                maleEyebrows.SetActive(false);
                ghostEyebrows.SetActive(false);
                blueGhostEyebrows.SetActive(false);
                purpleGhostEyebrows.SetActive(false);
                orangeGhostEyebrows.SetActive(false);
            }

            /// Beard control
            if (beard != null)
            {
                // Beard control: diffHead shows maleCute and takes precedence over hbHead, which
                // shows maleHoldBreath. With any of the four ghost rings neither is shown, leaving
                // both as the ghost or suit branches of BaseParts hid them; any other beard, or
                // none, hides both. For example, a beard with hbHead and plain gloves shows
                // maleHoldBreath and hides maleCute.
                if (beard.diffHead == true)
                {
                    if (gloves != null)
                    {
                        if (gloves.name != "Ghost Ring" && gloves.name != "Blue Ghost Ring" && gloves.name != "Purple Ghost Ring" && gloves.name != "Orange Ghost Ring")
                        {
                            maleCute.SetActive(true);
                            maleHoldBreath.SetActive(false);
                        }
                    }
                    else
                    {
                        maleCute.SetActive(true);
                        maleHoldBreath.SetActive(false);
                    }
                }
                else if (beard.hbHead == true)
                {
                    if (gloves != null)
                    {
                        if (gloves.name != "Ghost Ring" && gloves.name != "Blue Ghost Ring" && gloves.name != "Purple Ghost Ring" && gloves.name != "Orange Ghost Ring")
                        {
                            maleHoldBreath.SetActive(true);
                            maleCute.SetActive(false);
                        }
                    }
                    else
                    {
                        maleHoldBreath.SetActive(true);
                        maleCute.SetActive(false);
                    }
                }
                else
                {
                    maleHoldBreath.SetActive(false);
                    maleCute.SetActive(false);
                }
            }
            else
            {
                maleHoldBreath.SetActive(false);
                maleCute.SetActive(false);
            }

            /// Ghost Ring Color Fix
            if (gloves != null)
            {
                // A ghost ring is taken off when any item flags torso or legs. UnequipCheck reruns
                // PartsRemover with gloves null, so the rest of this pass reads the slots without
                // the ring, and the caller's refresh then runs once more.
                if (gloves.name == "Ghost Ring" || gloves.name == "Blue Ghost Ring" || gloves.name == "Purple Ghost Ring" || gloves.name == "Orange Ghost Ring")
                {
                    if (torso == true)
                    {
                        gloves.baseObj.SetActive(false);
                        UnequipCheck(gloves);
                    }
                    else if (legs == true)
                    {
                        gloves.baseObj.SetActive(false);
                        UnequipCheck(gloves);
                    }
                }
            }

            // Dumb head after the hiding: under a dumbHead hat the dumb head and pupils come on
            // unless a ghost ring is worn. A beard with diffHead or hbHead hides the dumb head but
            // keeps its pupils, and the "Green Fullsuit" and "Mannequin Mask" bodies hide all
            // three.
            if (hat != null)
            {
                if (hat.dumbHead == true)
                {
                    if (gloves != null)
                    {
                        if (gloves.name != "Ghost Ring" && gloves.name != "Blue Ghost Ring" && gloves.name != "Purple Ghost Ring" && gloves.name != "Orange Ghost Ring")
                        {
                            maleDumb.SetActive(true);
                            maleDumbPupils1.SetActive(true);
                            maleDumbPupils2.SetActive(true);
                        }
                    }
                    else
                    {
                        maleDumb.SetActive(true);
                        maleDumbPupils1.SetActive(true);
                        maleDumbPupils2.SetActive(true);
                    }

                    if (beard != null)
                    {
                        if (beard.diffHead == true || beard.hbHead == true)
                        {
                            maleDumb.SetActive(false);
                        }
                    }

                    if (body != null)
                    {
                        if (body.name == "Green Fullsuit" || body.name == "Mannequin Mask")
                        {
                            maleDumb.SetActive(false);
                            maleDumbPupils1.SetActive(false);
                            maleDumbPupils2.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Any other hat, or none, hides only the dumb pupils; BaseParts already hid
                    // the dumb head in those cases.
                    maleDumbPupils1.SetActive(false);
                    maleDumbPupils2.SetActive(false);
                }
            }
            else
            {
                maleDumbPupils1.SetActive(false);
                maleDumbPupils2.SetActive(false);
            }

            // The pupils flag is applied to the dumb pupils again last, after the block above may
            // have switched them on.
            if (pupils == true)
            {
                maleDumbPupils1.SetActive(false);
                maleDumbPupils2.SetActive(false);
            }
        }
        else
        {
            // Female hiding mirrors the male one on the female, mannequin, suit and ghost pieces.
            if (head == true)
            {
                femaleHead.SetActive(false);
                ghostHead.SetActive(false);
                blueGhostHead.SetActive(false);
                femaleDumb.SetActive(false);
                ghostDumb.SetActive(false);
                purpleGhostHead.SetActive(false);
                blueGhostDumb.SetActive(false);
                purpleGhostDumb.SetActive(false);
                orangeGhostHead.SetActive(false);
                orangeGhostDumb.SetActive(false);
            }
            if (torso == true)
            {
                femaleTorso.SetActive(false);
                ghostTorso.SetActive(false);
                blueGhostTorso.SetActive(false);
                mfemaleTorso.SetActive(false);
                gffemaleTorso.SetActive(false);
                purpleGhostTorso.SetActive(false);
                lsfemaleTorso.SetActive(false);
                ssfemaleTorso.SetActive(false);
                orangeGhostTorso.SetActive(false);
            }
            if (topArm == true)
            {
                femaleTopArm.SetActive(false);
                femaleTopArmShoot.SetActive(false);
                ghostTopArm.SetActive(false);
                ghostTopArmShoot.SetActive(false);
                blueGhostTopArm.SetActive(false);
                blueGhostTopArmShoot.SetActive(false);
                mfemaleTopArm.SetActive(false);
                mfemaleTopArmShoot.SetActive(false);
                gffemaleTopArm.SetActive(false);
                gffemaleTopArmShoot.SetActive(false);
                purpleGhostTopArm.SetActive(false);
                purpleGhostTopArmShoot.SetActive(false);
                lsfemaleTopArm.SetActive(false);
                lsfemaleTopArmShoot.SetActive(false);
                ssfemaleTopArm.SetActive(false);
                ssfemaleTopArmShoot.SetActive(false);
                orangeGhostTopArm.SetActive(false);
                orangeGhostTopArmShoot.SetActive(false);
            }
            if (botArm == true)
            {
                femaleBotArm.SetActive(false);
                ghostBotArm.SetActive(false);
                blueGhostBotArm.SetActive(false);
                mfemaleBotArm.SetActive(false);
                gffemaleBotArm.SetActive(false);
                purpleGhostBotArm.SetActive(false);
                lsfemaleBotArm.SetActive(false);
                ssfemaleBotArm.SetActive(false);
                orangeGhostBotArm.SetActive(false);
            }
            if (legs == true)
            {
                femaleLegs.SetActive(false);
                mfemaleLegs.SetActive(false);
                gffemaleLegs.SetActive(false);
                lsfemaleLegs.SetActive(false);
                ssfemaleLegs.SetActive(false);
            }
            if (eyeball == true) femaleEyeballs.SetActive(false);
            if (pupils == true)
            {
                femalePupils1.SetActive(false);
                femalePupils2.SetActive(false);
                femaleDumbPupils1.SetActive(false);
                femaleDumbPupils2.SetActive(false);
            }
            // For a female figure, underGarment also hides the built-in femaleShirt.
            if (underGarment == true)
            {
                femaleUndergarment.SetActive(false);
                femaleShirt.SetActive(false);
            }
            if (removeEyebrows == true)
            {
                femaleEyebrows.SetActive(false);
                ghostEyebrows.SetActive(false);
                blueGhostEyebrows.SetActive(false);
                purpleGhostEyebrows.SetActive(false);
                orangeGhostEyebrows.SetActive(false);
            }

            /// Beard control
            if (beard != null)
            {
                // Female beard control, with the same rules as the male one applied to femaleCute
                // and femaleHoldBreath.
                if (beard.diffHead == true)
                {
                    if (gloves != null)
                    {
                        if (gloves.name != "Ghost Ring" && gloves.name != "Blue Ghost Ring" && gloves.name != "Purple Ghost Ring" && gloves.name != "Orange Ghost Ring")
                        {
                            femaleCute.SetActive(true);
                            femaleHoldBreath.SetActive(false);
                        }
                    }
                    else
                    {
                        femaleCute.SetActive(true);
                        femaleHoldBreath.SetActive(false);
                    }
                }
                else if (beard.hbHead == true)
                {
                    if (gloves != null)
                    {
                        if (gloves.name != "Ghost Ring" && gloves.name != "Blue Ghost Ring" && gloves.name != "Purple Ghost Ring" && gloves.name != "Orange Ghost Ring")
                        {
                            femaleHoldBreath.SetActive(true);
                            femaleCute.SetActive(false);
                        }
                    }
                    else
                    {
                        femaleHoldBreath.SetActive(true);
                        femaleCute.SetActive(false);
                    }
                }
                else
                {
                    femaleHoldBreath.SetActive(false);
                    femaleCute.SetActive(false);
                }
            }
            else
            {
                femaleHoldBreath.SetActive(false);
                femaleCute.SetActive(false);
            }

            // Female dumb head, with the same rules as the male one.
            if (hat != null)
            {
                if (hat.dumbHead == true)
                {
                    if (gloves != null)
                    {
                        if (gloves.name != "Ghost Ring" && gloves.name != "Blue Ghost Ring" && gloves.name != "Purple Ghost Ring" && gloves.name != "Orange Ghost Ring")
                        {
                            femaleDumb.SetActive(true);
                            femaleDumbPupils1.SetActive(true);
                            femaleDumbPupils2.SetActive(true);
                        }
                    }
                    else
                    {
                        femaleDumb.SetActive(true);
                        femaleDumbPupils1.SetActive(true);
                        femaleDumbPupils2.SetActive(true);
                    }

                    if (beard != null)
                    {
                        if (beard.diffHead == true || beard.hbHead == true)
                        {
                            femaleDumb.SetActive(false);
                        }
                    }

                    if (body != null)
                    {
                        if (body.name == "Green Fullsuit" || body.name == "Mannequin Mask")
                        {
                            femaleDumb.SetActive(false);
                            femaleDumbPupils1.SetActive(false);
                            femaleDumbPupils2.SetActive(false);
                        }
                    }
                }
                else
                {
                    femaleDumbPupils1.SetActive(false);
                    femaleDumbPupils2.SetActive(false);
                }
            }
            else
            {
                femaleDumbPupils1.SetActive(false);
                femaleDumbPupils2.SetActive(false);
            }

            // pupils handled in Dumb Head patch
            if (pupils == true)
            {
                femaleDumbPupils1.SetActive(false);
                femaleDumbPupils2.SetActive(false);
            }
        }
    }

    // chance base
    void BaseChanger()
    {
        // Picks the one base to show: specialBase for a shirt with isEPWR, normalBase otherwise,
        // and then certain shoes override either choice. Every branch writes all twelve objects,
        // so exactly one stays active.
        if (shirt != null && shirt.isEPWR == true)
        {
            specialBase.SetActive(true);
            normalBase.SetActive(false);
            rollerBase.SetActive(false);
            frostBase.SetActive(false);
            bouncerBase.SetActive(false);
            cybernaticBase.SetActive(false);
            birdTribeBase.SetActive(false);
            roboChickBase.SetActive(false);
            mountBase.SetActive(false);
            spaceWarriorBase.SetActive(false);
            magicEggBase.SetActive(false);
            roboRoosterBase.SetActive(false);
        }
        else
        {
            normalBase.SetActive(true);
            specialBase.SetActive(false);
            rollerBase.SetActive(false);
            frostBase.SetActive(false);
            bouncerBase.SetActive(false);
            cybernaticBase.SetActive(false);
            birdTribeBase.SetActive(false);
            roboChickBase.SetActive(false);
            mountBase.SetActive(false);
            spaceWarriorBase.SetActive(false);
            magicEggBase.SetActive(false);
            roboRoosterBase.SetActive(false);
        }

        // Shoes decide by exact name first; shoes whose name matches none of the seven tests reach
        // the mount check. For example, shoes named "Frost Skates" show frostBase even with an
        // isEPWR shirt, while non-mount shoes with any other name keep the shirt's choice.
        if (shoes != null)
        {
            if (shoes.name == "Green Bouncer Shoes")
            {
                normalBase.SetActive(false);
                specialBase.SetActive(false);
                rollerBase.SetActive(false);
                frostBase.SetActive(false);
                bouncerBase.SetActive(true);
                cybernaticBase.SetActive(false);
                birdTribeBase.SetActive(false);
                roboChickBase.SetActive(false);
                mountBase.SetActive(false);
                spaceWarriorBase.SetActive(false);
                magicEggBase.SetActive(false);
                roboRoosterBase.SetActive(false);
            }
            else if (shoes.name == "Frost Skates")
            {
                normalBase.SetActive(false);
                specialBase.SetActive(false);
                rollerBase.SetActive(false);
                frostBase.SetActive(true);
                bouncerBase.SetActive(false);
                cybernaticBase.SetActive(false);
                birdTribeBase.SetActive(false);
                roboChickBase.SetActive(false);
                mountBase.SetActive(false);
                spaceWarriorBase.SetActive(false);
                magicEggBase.SetActive(false);
                roboRoosterBase.SetActive(false);
            }
            else if (shoes.name == "Black Roller Blades")
            {
                normalBase.SetActive(false);
                specialBase.SetActive(false);
                rollerBase.SetActive(true);
                frostBase.SetActive(false);
                bouncerBase.SetActive(false);
                cybernaticBase.SetActive(false);
                birdTribeBase.SetActive(false);
                roboChickBase.SetActive(false);
                mountBase.SetActive(false);
                spaceWarriorBase.SetActive(false);
                magicEggBase.SetActive(false);
                roboRoosterBase.SetActive(false);
            }
            else if (shoes.name == "Cybernatic Pants")
            {
                normalBase.SetActive(false);
                specialBase.SetActive(false);
                rollerBase.SetActive(false);
                frostBase.SetActive(false);
                bouncerBase.SetActive(false);
                cybernaticBase.SetActive(true);
                birdTribeBase.SetActive(false);
                roboChickBase.SetActive(false);
                mountBase.SetActive(false);
                spaceWarriorBase.SetActive(false);
                magicEggBase.SetActive(false);
                roboRoosterBase.SetActive(false);
            }
            else if (shoes.name == "Bird Tribe Legs")
            {
                normalBase.SetActive(false);
                specialBase.SetActive(false);
                rollerBase.SetActive(false);
                frostBase.SetActive(false);
                bouncerBase.SetActive(false);
                cybernaticBase.SetActive(false);
                birdTribeBase.SetActive(true);
                roboChickBase.SetActive(false);
                mountBase.SetActive(false);
                spaceWarriorBase.SetActive(false);
                magicEggBase.SetActive(false);
                roboRoosterBase.SetActive(false);
            }
            else if (shoes.name == "Robochick Suit")
            {
                normalBase.SetActive(false);
                specialBase.SetActive(false);
                rollerBase.SetActive(false);
                frostBase.SetActive(false);
                bouncerBase.SetActive(false);
                cybernaticBase.SetActive(false);
                birdTribeBase.SetActive(false);
                roboChickBase.SetActive(true);
                mountBase.SetActive(false);
                spaceWarriorBase.SetActive(false);
                magicEggBase.SetActive(false);
                roboRoosterBase.SetActive(false);
            }
            else if (shoes.name == "Roborooster Suit")
            {
                normalBase.SetActive(false);
                specialBase.SetActive(false);
                rollerBase.SetActive(false);
                frostBase.SetActive(false);
                bouncerBase.SetActive(false);
                cybernaticBase.SetActive(false);
                birdTribeBase.SetActive(false);
                roboChickBase.SetActive(false);
                mountBase.SetActive(false);
                spaceWarriorBase.SetActive(false);
                magicEggBase.SetActive(false);
                roboRoosterBase.SetActive(true);
            }
            else if (shoes.mount == true)
            {
                // Mount shoes: two names have their own bases, and every other mount uses
                // mountBase.
                if (shoes.name == "Space Warrior Jet")
                {
                    normalBase.SetActive(false);
                    specialBase.SetActive(false);
                    rollerBase.SetActive(false);
                    frostBase.SetActive(false);
                    bouncerBase.SetActive(false);
                    cybernaticBase.SetActive(false);
                    birdTribeBase.SetActive(false);
                    roboChickBase.SetActive(false);
                    mountBase.SetActive(false);
                    spaceWarriorBase.SetActive(true);
                    magicEggBase.SetActive(false);
                    roboRoosterBase.SetActive(false);
                }else if(shoes.name == "Magic Egg")
                {
                    normalBase.SetActive(false);
                    specialBase.SetActive(false);
                    rollerBase.SetActive(false);
                    frostBase.SetActive(false);
                    bouncerBase.SetActive(false);
                    cybernaticBase.SetActive(false);
                    birdTribeBase.SetActive(false);
                    roboChickBase.SetActive(false);
                    mountBase.SetActive(false);
                    spaceWarriorBase.SetActive(false);
                    magicEggBase.SetActive(true);
                    roboRoosterBase.SetActive(false);
                }
                else
                {
                    normalBase.SetActive(false);
                    specialBase.SetActive(false);
                    rollerBase.SetActive(false);
                    frostBase.SetActive(false);
                    bouncerBase.SetActive(false);
                    cybernaticBase.SetActive(false);
                    birdTribeBase.SetActive(false);
                    roboChickBase.SetActive(false);
                    mountBase.SetActive(true);
                    spaceWarriorBase.SetActive(false);
                    magicEggBase.SetActive(false);
                    roboRoosterBase.SetActive(false);
                }
            }

        }
    }

    // Swap the equipped weapon for its EPWR version while an EPWR shirt is worn
    void EPWRWeaponChanger()
    {
        // With an isEPWR shirt, the equipped weapon's baseObj is hidden whether or not it has an
        // ewpr object, and ewpr is shown when present; otherwise baseObj is shown and ewpr hidden.
        // Only the weapon in the slot is touched.
        if (shirt != null && shirt.isEPWR == true)
        {
            if (weapons != null)
            {
                weapons.baseObj.SetActive(false);

                if (weapons.ewpr != null)
                {
                    weapons.ewpr.SetActive(true);
                }
            }
        }
        else
        {
            // No EPWR shirt: this undoes the swap, for example after the shirt is taken off while
            // the weapon stays.
            if (weapons != null)
            {
                weapons.baseObj.SetActive(true);

                if (weapons.ewpr != null)
                {
                    weapons.ewpr.SetActive(false);
                }
            }
        }
    }

    // Wallets
    void ColorChanger()
    {
        // Wallet check (Change base mat to newbe wallet mat instead)
        Material skin = null;
        // Three materials are gathered: skin for the body pieces, eyebrow for the eyebrows alone,
        // and skinOnly for the body and eyebrows together. Each stays null unless some item
        // supplies it.
        Material eyebrow = null;
        Material skinOnly = null;

        // priority levels = Check lower items first. - front to last
        if (weapons != null)
        {
            // Slots are read in a fixed order and a later slot overwrites an earlier one, so the
            // last slot whose item has a given material wins. For example, gloves with colorSkin A
            // and a hat with colorSkin B give skin B, since hat is read after gloves. Nose,
            // earrings and body are not read.
            if (weapons.colorSkin != null)
            {
                skin = weapons.colorSkin;
            }
            if (weapons.colorEyebrows != null)
            {
                eyebrow = weapons.colorEyebrows;
            }
            if (weapons.skinOnly != null)
            {
                skinOnly = weapons.skinOnly;
            }
        }
        if (back != null)
        {
            if (back.colorSkin != null)
            {
                skin = back.colorSkin;
            }
            if (back.colorEyebrows != null)
            {
                eyebrow = back.colorEyebrows;
            }
            if (back.skinOnly != null)
            {
                skinOnly = back.skinOnly;
            }
        }
        if (tail != null)
        {
            if (tail.colorSkin != null)
            {
                skin = tail.colorSkin;
            }
            if (tail.colorEyebrows != null)
            {
                eyebrow = tail.colorEyebrows;
            }
            if (tail.skinOnly != null)
            {
                skinOnly = tail.skinOnly;
            }
        }
        if (bottom_Item != null)
        {
            if (bottom_Item.colorSkin != null)
            {
                skin = bottom_Item.colorSkin;
            }
            if (bottom_Item.colorEyebrows != null)
            {
                eyebrow = bottom_Item.colorEyebrows;
            }
            if (bottom_Item.skinOnly != null)
            {
                skinOnly = bottom_Item.skinOnly;
            }
        }
        if (gloves != null)
        {
            if (gloves.colorSkin != null)
            {
                skin = gloves.colorSkin;
            }
            if (gloves.colorEyebrows != null)
            {
                eyebrow = gloves.colorEyebrows;
            }
            if (gloves.skinOnly != null)
            {
                skinOnly = gloves.skinOnly;
            }
        }
        if (shirt != null)
        {
            if (shirt.colorSkin != null)
            {
                skin = shirt.colorSkin;
            }
            if (shirt.colorEyebrows != null)
            {
                eyebrow = shirt.colorEyebrows;
            }
            if (shirt.skinOnly != null)
            {
                skinOnly = shirt.skinOnly;
            }
        }
        if (pants != null)
        {
            if (pants.colorSkin != null)
            {
                skin = pants.colorSkin;
            }
            if (pants.colorEyebrows != null)
            {
                eyebrow = pants.colorEyebrows;
            }
            if (pants.skinOnly != null)
            {
                skinOnly = pants.skinOnly;
            }
        }
        if (tights != null)
        {
            if (tights.colorSkin != null)
            {
                skin = tights.colorSkin;
            }
            if (tights.colorEyebrows != null)
            {
                eyebrow = tights.colorEyebrows;
            }
            if (tights.skinOnly != null)
            {
                skinOnly = tights.skinOnly;
            }
        }
        if (neck != null)
        {
            if (neck.colorSkin != null)
            {
                skin = neck.colorSkin;
            }
            if (neck.colorEyebrows != null)
            {
                eyebrow = neck.colorEyebrows;
            }
            if (neck.skinOnly != null)
            {
                skinOnly = neck.skinOnly;
            }
        }
        if (shoes != null)
        {
            if (shoes.colorSkin != null)
            {
                skin = shoes.colorSkin;
            }
            if (shoes.colorEyebrows != null)
            {
                eyebrow = shoes.colorEyebrows;
            }
            if (shoes.skinOnly != null)
            {
                skinOnly = shoes.skinOnly;
            }
        }
        if (lens != null)
        {
            if (lens.colorSkin != null)
            {
                skin = lens.colorSkin;
            }
            if (lens.colorEyebrows != null)
            {
                eyebrow = lens.colorEyebrows;
            }
            if (lens.skinOnly != null)
            {
                skinOnly = lens.skinOnly;
            }
        }
        if (hat != null)
        {
            if (hat.colorSkin != null)
            {
                skin = hat.colorSkin;
            }
            if (hat.colorEyebrows != null)
            {
                eyebrow = hat.colorEyebrows;
            }
            if (hat.skinOnly != null)
            {
                skinOnly = hat.skinOnly;
            }
        }
        if (hair != null)
        {
            if (hair.colorSkin != null)
            {
                skin = hair.colorSkin;
            }
            if (hair.colorEyebrows != null)
            {
                eyebrow = hair.colorEyebrows;
            }
            if (hair.skinOnly != null)
            {
                skinOnly = hair.skinOnly;
            }
        }
        if (beard != null)
        {
            if (beard.colorSkin != null)
            {
                skin = beard.colorSkin;
            }
            if (beard.colorEyebrows != null)
            {
                eyebrow = beard.colorEyebrows;
            }
            if (beard.skinOnly != null)
            {
                skinOnly = beard.skinOnly;
            }
        }
        if (mask != null)
        {
            if (mask.colorSkin != null)
            {
                skin = mask.colorSkin;
            }
            if (mask.colorEyebrows != null)
            {
                eyebrow = mask.colorEyebrows;
            }
            if (mask.skinOnly != null)
            {
                skinOnly = mask.skinOnly;
            }
        }
        if (ears != null)
        {
            if (ears.colorSkin != null)
            {
                skin = ears.colorSkin;
            }
            if (ears.colorEyebrows != null)
            {
                eyebrow = ears.colorEyebrows;
            }
            if (ears.skinOnly != null)
            {
                skinOnly = ears.skinOnly;
            }
        }
        if (eyebrows != null)
        {
            if (eyebrows.colorSkin != null)
            {
                skin = eyebrows.colorSkin;
            }
            if (eyebrows.colorEyebrows != null)
            {
                eyebrow = eyebrows.colorEyebrows;
            }
            if (eyebrows.skinOnly != null)
            {
                skinOnly = eyebrows.skinOnly;
            }
        }
        if (glasses != null)
        {
            if (glasses.colorSkin != null)
            {
                skin = glasses.colorSkin;
            }
            if (glasses.colorEyebrows != null)
            {
                eyebrow = glasses.colorEyebrows;
            }
            if (glasses.skinOnly != null)
            {
                skinOnly = glasses.skinOnly;
            }
        }
        if (teeth != null)
        {
            if (teeth.colorSkin != null)
            {
                skin = teeth.colorSkin;
            }
            if (teeth.colorEyebrows != null)
            {
                eyebrow = teeth.colorEyebrows;
            }
            if (teeth.skinOnly != null)
            {
                skinOnly = teeth.skinOnly;
            }
        }
        // Familiar is read last, so its materials override those of every other slot.
        if (familiar != null)
        {
            if (familiar.colorSkin != null)
            {
                skin = familiar.colorSkin;
            }
            if (familiar.colorEyebrows != null)
            {
                eyebrow = familiar.colorEyebrows;
            }
            if (familiar.skinOnly != null)
            {
                skinOnly = familiar.skinOnly;
            }
        }

        /// Character Colors
        if (female == false)
        {
            // MALE

            // Base mat
            maleHead.GetComponent<SpriteRenderer>().material = baseMat;
            // Male layering: the body pieces and eyebrows are reset to baseMat, skin goes on the
            // body pieces, eyebrow on the eyebrows, and then skinOnly on both, so skinOnly wins
            // over the other two where present.
            maleCute.GetComponent<SpriteRenderer>().material = baseMat;
            maleHoldBreath.GetComponent<SpriteRenderer>().material = baseMat;
            maleDumb.GetComponent<SpriteRenderer>().material = baseMat;
            maleTorso.GetComponent<SpriteRenderer>().material = baseMat;
            maleTopArm.GetComponent<SpriteRenderer>().material = baseMat;
            maleTopArmShoot.GetComponent<SpriteRenderer>().material = baseMat;
            maleBotArm.GetComponent<SpriteRenderer>().material = baseMat;
            maleLegs.GetComponent<SpriteRenderer>().material = baseMat;
            // The eyebrows start at baseMat; skin never reaches them, and only eyebrow or skinOnly
            // do.
            maleEyebrows.GetComponent<SpriteRenderer>().material = baseMat;

            // Special Mask fix
            if (mask != null)
            {
                // The two taunter ear objects are looked up by name and must be active while this
                // mask is worn, because GameObject.Find returns only active objects.
                if(mask.name == "Dark Sprite Mask")
                {
                    GameObject.Find("ear_taunter_top").GetComponent<SpriteRenderer>().material = baseMat;
                    GameObject.Find("ear_taunter_bottom").GetComponent<SpriteRenderer>().material = baseMat;
                }
            }

            // Item renderers are reset first: textured items get baseMat here and, if skin is set,
            // get skin in the call below. skinOnly never reaches item renderers.
            CanBeTextured(baseMat);

            if (skin != null)
            {
                // Skin mat
                maleHead.GetComponent<SpriteRenderer>().material = skin;
                maleCute.GetComponent<SpriteRenderer>().material = skin;
                maleHoldBreath.GetComponent<SpriteRenderer>().material = skin;
                maleTorso.GetComponent<SpriteRenderer>().material = skin;
                maleTopArm.GetComponent<SpriteRenderer>().material = skin;
                maleTopArmShoot.GetComponent<SpriteRenderer>().material = skin;
                maleBotArm.GetComponent<SpriteRenderer>().material = skin;
                maleLegs.GetComponent<SpriteRenderer>().material = skin;
                // The dumb head takes skin like the rest of the body.
                maleDumb.GetComponent<SpriteRenderer>().material = skin;

                CanBeTextured(skin);
            }
            // eyebrow touches only the eyebrows piece.
            if (eyebrow != null)
            {
                // Eyebrows mat
                maleEyebrows.GetComponent<SpriteRenderer>().material = eyebrow;
            }
            // skinOnly covers the eyebrows as well as every body piece, and also the taunter ears
            // for the "Dark Sprite Mask", which skin does not reach.
            if (skinOnly != null)
            {
                // Skin mat
                maleEyebrows.GetComponent<SpriteRenderer>().material = skinOnly;
                maleHead.GetComponent<SpriteRenderer>().material = skinOnly;
                maleCute.GetComponent<SpriteRenderer>().material = skinOnly;
                maleHoldBreath.GetComponent<SpriteRenderer>().material = skinOnly;
                maleTorso.GetComponent<SpriteRenderer>().material = skinOnly;
                maleTopArm.GetComponent<SpriteRenderer>().material = skinOnly;
                maleTopArmShoot.GetComponent<SpriteRenderer>().material = skinOnly;
                maleBotArm.GetComponent<SpriteRenderer>().material = skinOnly;
                maleLegs.GetComponent<SpriteRenderer>().material = skinOnly;
                maleDumb.GetComponent<SpriteRenderer>().material = skinOnly;

                if (mask != null)
                {
                    if (mask.name == "Dark Sprite Mask")
                    {
                        GameObject.Find("ear_taunter_top").GetComponent<SpriteRenderer>().material = skinOnly;
                        GameObject.Find("ear_taunter_bottom").GetComponent<SpriteRenderer>().material = skinOnly;
                    }
                }
            }
        }
        else
        {
            // FEMALE

            // Base mat
            femaleHead.GetComponent<SpriteRenderer>().material = baseMat;
            // Female layering, identical to the male one on the female pieces.
            femaleCute.GetComponent<SpriteRenderer>().material = baseMat;
            femaleHoldBreath.GetComponent<SpriteRenderer>().material = baseMat;
            femaleDumb.GetComponent<SpriteRenderer>().material = baseMat;
            femaleTorso.GetComponent<SpriteRenderer>().material = baseMat;
            femaleTopArm.GetComponent<SpriteRenderer>().material = baseMat;
            femaleTopArmShoot.GetComponent<SpriteRenderer>().material = baseMat;
            femaleBotArm.GetComponent<SpriteRenderer>().material = baseMat;
            femaleLegs.GetComponent<SpriteRenderer>().material = baseMat;
            femaleEyebrows.GetComponent<SpriteRenderer>().material = baseMat;

            // Special Mask fix
            if (mask != null)
            {
                if (mask.name == "Dark Sprite Mask")
                {
                    GameObject.Find("ear_taunter_top").GetComponent<SpriteRenderer>().material = baseMat;
                    GameObject.Find("ear_taunter_bottom").GetComponent<SpriteRenderer>().material = baseMat;
                }
            }

            CanBeTextured(baseMat);

            if (skin != null)
            {
                // Skin mat
                femaleHead.GetComponent<SpriteRenderer>().material = skin;
                femaleCute.GetComponent<SpriteRenderer>().material = skin;
                femaleHoldBreath.GetComponent<SpriteRenderer>().material = skin;
                femaleDumb.GetComponent<SpriteRenderer>().material = skin;
                femaleTorso.GetComponent<SpriteRenderer>().material = skin;
                femaleTopArm.GetComponent<SpriteRenderer>().material = skin;
                femaleTopArmShoot.GetComponent<SpriteRenderer>().material = skin;
                femaleBotArm.GetComponent<SpriteRenderer>().material = skin;
                femaleLegs.GetComponent<SpriteRenderer>().material = skin;

                CanBeTextured(skin);
            }
            if (eyebrow != null)
            {
                // Eyebrows mat
                femaleEyebrows.GetComponent<SpriteRenderer>().material = eyebrow;
            }
            if (skinOnly != null)
            {
                // Skin mat
                femaleEyebrows.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleHead.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleCute.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleHoldBreath.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleTorso.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleTopArm.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleTopArmShoot.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleBotArm.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleLegs.GetComponent<SpriteRenderer>().material = skinOnly;
                femaleDumb.GetComponent<SpriteRenderer>().material = skinOnly;

                if (mask != null)
                {
                    if (mask.name == "Dark Sprite Mask")
                    {
                        GameObject.Find("ear_taunter_top").GetComponent<SpriteRenderer>().material = skinOnly;
                        GameObject.Find("ear_taunter_bottom").GetComponent<SpriteRenderer>().material = skinOnly;
                    }
                }
            }

        }
    }

    // For wallet
    void CanBeTextured(Material mat)
    {
        // For each slot except nose, earrings and body, every SpriteRenderer found under the
        // item's baseObj gets mat when canBeTextured is set and baseMat otherwise. ColorChanger
        // calls this with baseMat and then with skin, so non-textured items are reset to baseMat
        // on each refresh.
        if (weapons != null)
        {
            if (weapons.canBeTextured == true)
            {
                // GetComponentsInChildren without includeInactive skips renderers on inactive
                // child objects, so their material is left as it was.
                foreach (SpriteRenderer ren in weapons.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                // Non-textured weapons are set back to baseMat on every call, so a material put on
                // them elsewhere does not survive a refresh.
                foreach (SpriteRenderer ren in weapons.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (back != null)
        {
            if (back.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in back.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in back.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (tail != null)
        {
            if (tail.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in tail.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in tail.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (bottom_Item != null)
        {
            if (bottom_Item.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in bottom_Item.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in bottom_Item.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (gloves != null)
        {
            if (gloves.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in gloves.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in gloves.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (shirt != null)
        {
            if (shirt.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in shirt.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in shirt.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (pants != null)
        {
            if (pants.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in pants.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in pants.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (tights != null)
        {
            if (tights.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in tights.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in tights.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (neck != null)
        {
            if (neck.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in neck.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in neck.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (shoes != null)
        {
            if (shoes.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in shoes.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in shoes.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (lens != null)
        {
            if (lens.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in lens.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in lens.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (hat != null)
        {
            if (hat.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in hat.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in hat.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (hair != null)
        {
            if (hair.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in hair.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in hair.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (beard != null)
        {
            if (beard.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in beard.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in beard.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        // Update still reassigns baseMat every frame to the objects it looks up for the "Alien
        // Snout" and "Dragon Hybrid Mask" masks, whatever this pass assigns to them.
        if (mask != null)
        {
            if (mask.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in mask.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in mask.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (ears != null)
        {
            if (ears.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in ears.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in ears.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (eyebrows != null)
        {
            if (eyebrows.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in eyebrows.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in eyebrows.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (glasses != null)
        {
            if (glasses.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in glasses.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in glasses.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        if (teeth != null)
        {
            if (teeth.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in teeth.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in teeth.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
        // Familiar is the last slot covered, matching the order used by ColorChanger.
        if (familiar != null)
        {
            if (familiar.canBeTextured == true)
            {
                foreach (SpriteRenderer ren in familiar.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = mat;
                }
            }
            else
            {
                foreach (SpriteRenderer ren in familiar.baseObj.GetComponentsInChildren<SpriteRenderer>())
                {
                    ren.material = baseMat;
                }
            }
        }
    }
}
