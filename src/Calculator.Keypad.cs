/*
 * Turns an on-screen keypad into input for twelve lists of numeric fields and sums them into
 * weighted totals. Start connects each button to a handler. Every handler walks all fields through
 * AllFish and edits only those whose GameObject name equals lastActive, the name LastInput stored
 * for the most recently focused field. The layout part's Update calls InputReset, LastInput,
 * InputCap and then Cal each frame, so digits are normalised, trimmed to five characters and
 * totalled before the labels are redrawn. Cal weights each list's five fields by fixed multipliers
 * and writes the total plus 1%, 3% and 5% raised figures.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class Calculator : MonoBehaviour
{
    [SerializeField] Button btnAC;
    [SerializeField] Button btnC;
    [SerializeField] Button btnDel;

    [SerializeField] Button btn1;
    [SerializeField] Button btn2;
    [SerializeField] Button btn3;
    [SerializeField] Button btn4;
    [SerializeField] Button btn5;
    [SerializeField] Button btn6;
    [SerializeField] Button btn7;
    [SerializeField] Button btn8;
    [SerializeField] Button btn9;
    [SerializeField] Button btn0;
    [SerializeField] Button btn00;

    /// <summary>
    /// Cal reads each list at indexes 0 to 4, so each needs at least five fields; AllFish visits
    /// the same lists in this order.
    /// </summary>
    [SerializeField] List<TMP_InputField> dumbFish;
    [SerializeField] List<TMP_InputField> kingFish;
    [SerializeField] List<TMP_InputField> herring;
    [SerializeField] List<TMP_InputField> goldFish;
    [SerializeField] List<TMP_InputField> butterflyFish;
    [SerializeField] List<TMP_InputField> halibut;
    [SerializeField] List<TMP_InputField> carp;
    [SerializeField] List<TMP_InputField> seaAngler;
    [SerializeField] List<TMP_InputField> piranha;
    [SerializeField] List<TMP_InputField> tuna;
    [SerializeField] List<TMP_InputField> acidPuffer;
    [SerializeField] List<TMP_InputField> crab;

    /// <summary>
    /// Cal overwrites these labels every frame with the weighted total and its three raised
    /// variants.
    /// </summary>
    [SerializeField] TMP_Text total;
    [SerializeField] TMP_Text perk1;
    [SerializeField] TMP_Text perk3;
    [SerializeField] TMP_Text perk5;

    /// <summary>
    /// GameObject name of the field last seen focused. It is null until a field gains focus, and
    /// while it is null no field matches, so keypad clicks change nothing. The value survives loss
    /// of focus, so a field stays the target after a keypad button takes the click.
    /// </summary>
    string lastActive;

    /// <summary>
    /// Registers each keypad button's handler once; the handlers take no argument, so each digit
    /// needs its own method.
    /// </summary>
    void Start()
    {
        btnAC.onClick.AddListener(this.ClickAC);
        btnC.onClick.AddListener(this.ClickC);
        btnDel.onClick.AddListener(this.ClickDel);

        btn1.onClick.AddListener(this.Click1);
        btn2.onClick.AddListener(this.Click2);
        btn3.onClick.AddListener(this.Click3);
        btn4.onClick.AddListener(this.Click4);
        btn5.onClick.AddListener(this.Click5);
        btn6.onClick.AddListener(this.Click6);
        btn7.onClick.AddListener(this.Click7);
        btn8.onClick.AddListener(this.Click8);
        btn9.onClick.AddListener(this.Click9);
        btn0.onClick.AddListener(this.Click0);
        btn00.onClick.AddListener(this.Click00);
    }

    /// <summary>
    /// Builds a new list of the twelve field lists on each call. The keypad handlers, InputReset
    /// and InputCap all iterate it, so a list left out here is never edited, reset or capped,
    /// though Cal still reads it by name.
    /// </summary>
    List<List<TMP_InputField>> AllFish()
    {
        return new List<List<TMP_InputField>>
        {
            dumbFish, kingFish, herring, goldFish, butterflyFish, halibut,
            carp, seaAngler, piranha, tuna, acidPuffer, crab
        };
    }

    /// <summary>
    /// Resets every field in every list to "0", whatever lastActive holds.
    /// </summary>
    void ClickAC()
    {
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                input.text = "0";
            }
        }
    }

    /// <summary>
    /// Matching is by name, so if two fields share a name both are cleared; the same holds for
    /// every digit handler.
    /// </summary>
    void ClickC()
    {
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    input.text = "0";
                }
            }
        }
    }

    /// <summary>
    /// Replaces a lone "0" instead of appending, so pressing 1 on "0" gives "1" and on "12" gives
    /// "121". Click2 to Click9 follow the same pattern with their own digit.
    /// </summary>
    void Click1()
    {
        string num = "1";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click2()
    {
        string num = "2";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click3()
    {
        string num = "3";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click4()
    {
        string num = "4";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click5()
    {
        string num = "5";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click6()
    {
        string num = "6";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click7()
    {
        string num = "7";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click8()
    {
        string num = "8";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    void Click9()
    {
        string num = "9";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    /// <summary>
    /// On "0" the replace branch writes "0" again, so the field gains no leading zeros; on "12" it
    /// gives "120".
    /// </summary>
    void Click0()
    {
        string num = "0";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = num;
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends two zeros except to a lone "0", which is kept, so "5" becomes "500". InputCap trims
    /// anything past five characters on the next frame, so "1234" becomes "123400" and then
    /// "12340".
    /// </summary>
    void Click00()
    {
        string num = "00";
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    if (input.text == "0")
                    {
                        input.text = "0";
                    }
                    else
                    {
                        input.text += num;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops the last character of the target field; deleting from "7" leaves "", which InputReset
    /// turns back into "0" on the next Update.
    /// </summary>
    void ClickDel()
    {
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.name == lastActive)
                {
                    input.text = input.text.Remove(input.text.Length - 1);
                }
            }
        }
    }

    /// <summary>
    /// Called from Update each frame. It only writes when some field reports focus, so the previous
    /// target is kept while nothing is focused; if several fields reported focus, the last one in
    /// AllFish order would win.
    /// </summary>
    void LastInput()
    {
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.isFocused)
                {
                    lastActive = input.name;
                }
            }
        }
    }

    /// <summary>
    /// Turns off the field's component so it stops taking edits; the field keeps its text and is
    /// still read by Cal and visited by the AllFish loops.
    /// </summary>
    public void OffInput(TMP_InputField input)
    {
        input.enabled = false;
    }

    /// <summary>
    /// Re-enables the field and activates it for editing, so once it reports isFocused, LastInput
    /// makes it the keypad target.
    /// </summary>
    public void OnInput(TMP_InputField input)
    {
        input.enabled = true;
        input.ActivateInputField();
    }

    /// <summary>
    /// Each list's five fields hold counts that are multiplied by the weights below and summed. For
    /// example, dumbFish[0] = "3" and dumbFish[4] = "2" give 3 × 5 + 2 × 100 = 215. Every field's
    /// text must parse as a long; InputReset runs first each frame, so empty fields read as "0".
    /// </summary>
    void Cal()
    {
        double result = 0;


        // InputCap runs first, limiting each field to five characters, so for digit-only text the
        // largest single term is 99999 × 9600 = 959,990,400, far inside the long range.
        result += long.Parse(dumbFish[0].text) * 5L;
        result += long.Parse(dumbFish[1].text) * 10L;
        result += long.Parse(dumbFish[2].text) * 30L;
        result += long.Parse(dumbFish[3].text) * 50L;
        result += long.Parse(dumbFish[4].text) * 100L;

        result += long.Parse(kingFish[0].text) * 10L;
        result += long.Parse(kingFish[1].text) * 40L;
        result += long.Parse(kingFish[2].text) * 70L;
        result += long.Parse(kingFish[3].text) * 100L;
        result += long.Parse(kingFish[4].text) * 300L;

        result += long.Parse(herring[0].text) * 10L;
        result += long.Parse(herring[1].text) * 40L;
        result += long.Parse(herring[2].text) * 70L;
        result += long.Parse(herring[3].text) * 100L;
        result += long.Parse(herring[4].text) * 300L;

        result += long.Parse(goldFish[0].text) * 15L;
        result += long.Parse(goldFish[1].text) * 60L;
        result += long.Parse(goldFish[2].text) * 105L;
        result += long.Parse(goldFish[3].text) * 150L;
        result += long.Parse(goldFish[4].text) * 450L;

        result += long.Parse(butterflyFish[0].text) * 15L;
        result += long.Parse(butterflyFish[1].text) * 60L;
        result += long.Parse(butterflyFish[2].text) * 105L;
        result += long.Parse(butterflyFish[3].text) * 150L;
        result += long.Parse(butterflyFish[4].text) * 450L;

        result += long.Parse(halibut[0].text) * 20L;
        result += long.Parse(halibut[1].text) * 80L;
        result += long.Parse(halibut[2].text) * 140L;
        result += long.Parse(halibut[3].text) * 200L;
        result += long.Parse(halibut[4].text) * 600L;

        result += long.Parse(carp[0].text) * 20L;
        result += long.Parse(carp[1].text) * 80L;
        result += long.Parse(carp[2].text) * 140L;
        result += long.Parse(carp[3].text) * 200L;
        result += long.Parse(carp[4].text) * 600L;

        result += long.Parse(seaAngler[0].text) * 30L;
        result += long.Parse(seaAngler[1].text) * 120L;
        result += long.Parse(seaAngler[2].text) * 210L;
        result += long.Parse(seaAngler[3].text) * 300L;
        result += long.Parse(seaAngler[4].text) * 900L;

        result += long.Parse(piranha[0].text) * 30L;
        result += long.Parse(piranha[1].text) * 120L;
        result += long.Parse(piranha[2].text) * 210L;
        result += long.Parse(piranha[3].text) * 300L;
        result += long.Parse(piranha[4].text) * 900L;

        result += long.Parse(tuna[0].text) * 40L;
        result += long.Parse(tuna[1].text) * 160L;
        result += long.Parse(tuna[2].text) * 280L;
        result += long.Parse(tuna[3].text) * 400L;
        result += long.Parse(tuna[4].text) * 1200L;

        result += long.Parse(acidPuffer[0].text) * 80L;
        result += long.Parse(acidPuffer[1].text) * 320L;
        result += long.Parse(acidPuffer[2].text) * 560L;
        result += long.Parse(acidPuffer[3].text) * 800L;
        result += long.Parse(acidPuffer[4].text) * 2400L;

        result += long.Parse(crab[0].text) * 320L;
        result += long.Parse(crab[1].text) * 1280L;
        result += long.Parse(crab[2].text) * 2240L;
        result += long.Parse(crab[3].text) * 3200L;
        result += long.Parse(crab[4].text) * 9600L;

        // result is a double holding a whole number, so it prints without a fraction, e.g. "Total:
        // 215".
        total.text = "Total: " + result;
        // result * 1/100 is evaluated left to right in double, so 1234 gives 1234 + 12.34 =
        // 1246.34, rounded to 1246. Math.Round's default rounds halves to even, so 150 gives
        // 151.5, shown as 152.
        perk1.text = "+1%: " + (Math.Round(result + result * 1/100));
        perk3.text = "+3%: " + (Math.Round(result + result * 3/100));
        perk5.text = "+5%: " + (Math.Round(result + result * 5/100));
    }

    /// <summary>
    /// Cuts every field to its first five characters, so "123456" becomes "12345"; Update calls it
    /// before Cal each frame.
    /// </summary>
    void InputCap()
    {
        foreach (var fish in AllFish())
        {
            foreach (var input in fish)
            {
                if (input.text.Length > 5)
                {
                    input.text = input.text.Remove(5);
                }
            }
        }
    }
}
