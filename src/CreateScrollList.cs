/*
 * Runs a two-slot potion crafting screen. Awake builds one list button per potion that the shared
 * GameControl.control state marks as available, and CraftList creates each button under Panel.
 * Clicking a list button runs DoSomething, which highlights it, stores its list position and
 * enables the slot buttons. A slot click runs BaseSlot, which moves the selected potion into that
 * slot, and Cancels undoes one slot. CraftButton matches the two slot ids against a fixed recipe
 * table, appends the result to the list and updates itemCreated, which Awake reads the next time
 * the screen opens.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class CreateScrollList : MonoBehaviour
{
    /// <summary>
    /// Played through the AudioSource found by tag, and only while
    /// GameControl.control.soundMusic[1] is true.
    /// </summary>
    public AudioClip buttonclick;
    AudioSource buttonclicks;

    /// <summary>
    /// BaseSlots, SlotsBack, BaseFull, Cancel, baseValue and cancelvalue are parallel per-slot
    /// arrays; the code reads indices 0 and 1, so each needs at least two entries.
    /// </summary>
    public GameObject[] BaseSlots;
    public GameObject[] SlotsBack;
    public bool[] BaseFull;
    public GameObject[] Cancel;
    /// <summary>
    /// itemList position of the most recently clicked potion button, set by DoSomething and read by
    /// BaseSlot; a craft does not reset it.
    /// </summary>
    public int buttonIndex;
    /// <summary>
    /// Potion id held by each slot. Cancels resets it to 0, which is also a real id, so BaseFull,
    /// not this value, tells whether a slot is filled.
    /// </summary>
    public int[] baseValue;
    /// <summary>
    /// itemList position of the button hidden when each slot was filled, so Cancels can show it
    /// again.
    /// </summary>
    public int[] cancelvalue;

    [Space]
    public GameObject craftbuttons;
    public Transform Panel;
    /// <summary>
    /// Indexed by potion id, and Awake may read ids up to 18, so it needs at least 19 sprites.
    /// </summary>
    public Sprite[] potionSprites;

    public List<item> itemList;
    /// <summary>
    /// Scratch value for changing an Image color: Color is a struct, so it is read, edited and
    /// assigned back as a whole.
    /// </summary>
    Color color;

    public Text text;

    public Sprite buttonGlow, buttonNormal;

    void Awake()
    {
        // An object tagged GameControl with an AudioSource must exist when Awake runs, or this
        // lookup fails.
        buttonclicks = GameObject.FindGameObjectWithTag("GameControl").GetComponent<AudioSource>();
        if (GameControl.control.potions > 0)
        {
            // Base potions use ids 0 to potions-1, and a false itemCreated entry means the potion
            // has not been used in a recipe yet, so it gets a button. With potions = 3 and
            // itemCreated[1] true, ids 0 and 2 are listed.
            for (int i = 1; i <= GameControl.control.potions; i++)
            {
                if (GameControl.control.itemCreated[i-1] == false)
                {
                    itemList.Add(new item());
                    CraftList(itemList.Count - 1, i - 1);
                }
            }

            // Crafted ids 9 to 18 use the opposite meaning: true means the result exists and is
            // not used up. itemCreated therefore needs at least 19 entries.
            for (int i = 9; i <= 18; i++)
            {
                if (GameControl.control.itemCreated[i] == true)
                {
                    itemList.Add(new item());
                    CraftList(itemList.Count - 1, i);
                }
            }
        }
    }

    /// <summary>
    /// index is the position in itemList; potionId is the potion id, used both as the sprite index
    /// and as the value compared in CraftButton.
    /// </summary>
    void CraftList(int index, int potionId)
    {
        // The craftbuttons prefab must carry a CraftItemScript with faceImage and button set.
        itemList[index].gameObject = Instantiate(craftbuttons);

        CraftItemScript newCraftItemScript = itemList[index].gameObject.GetComponent<CraftItemScript>();

        itemList[index].face = potionSprites[potionId];
        newCraftItemScript.faceImage.sprite = potionSprites[potionId];

        // The lambda captures this call's index, so each button reports its own itemList position.
        // Positions stay valid because entries are only ever appended, never removed.
        newCraftItemScript.button.onClick.AddListener(() => { DoSomething(index); });
        newCraftItemScript.itemValue = potionId;
        itemList[index].value = potionId;

        itemList[index].gameObject.transform.SetParent(Panel);
    }

    /// <summary>
    /// Only the clicked button shows buttonGlow and all others revert to buttonNormal. Any slot
    /// button that is off is then enabled and its background glows, and index is stored in
    /// buttonIndex for BaseSlot.
    /// </summary>
    public void DoSomething(int index)
    {
        if (GameControl.control.soundMusic[1] == true)
        {
            buttonclicks.PlayOneShot(buttonclick, 1F);
        }

        for (int i = 0; i <= itemList.Count - 1; i++)
        {
            if (index == i)
            {
                itemList[i].gameObject.GetComponent<Image>().sprite = buttonGlow;
            }
            else
            {
                itemList[i].gameObject.GetComponent<Image>().sprite = buttonNormal;
            }
        }

        if (BaseSlots[0].GetComponent<Button>().enabled == false)
        {
            BaseSlots[0].GetComponent<Button>().enabled = true;

            SlotsBack[0].GetComponent<Image>().sprite = buttonGlow;
        }
        else if (BaseSlots[0].GetComponent<Button>().enabled == false && BaseFull[0] == true)
        {
            SlotsBack[0].GetComponent<Image>().sprite = buttonNormal;
        }

        if (BaseSlots[1].GetComponent<Button>().enabled == false)
        {
            BaseSlots[1].GetComponent<Button>().enabled = true;

            SlotsBack[1].GetComponent<Image>().sprite = buttonGlow;
        }
        else if (BaseSlots[1].GetComponent<Button>().enabled == false && BaseFull[1] == true)
        {
            SlotsBack[1].GetComponent<Image>().sprite = buttonNormal;
        }

        buttonIndex = index;
    }

    /// <summary>
    /// Places the selected potion into slot index (0 or 1), but only if that slot is empty; a full
    /// slot ignores clicks until Cancels clears it.
    /// </summary>
    public void BaseSlot(int index)
    {
        if (GameControl.control.soundMusic[1] == true)
        {
            buttonclicks.PlayOneShot(buttonclick, 1F);
        }
        if (BaseFull[index] == false)
        {
            // Copies the id and sprite from itemList[buttonIndex], so this relies on DoSomething
            // having run first.
            baseValue[index] = itemList[buttonIndex].value;

            BaseSlots[index].GetComponent<Image>().sprite = itemList[buttonIndex].face;
            color = BaseSlots[index].GetComponent<Image>().color;
            color.a = 255f;
            BaseSlots[index].GetComponent<Image>().color = color;

            itemList[buttonIndex].gameObject.SetActive(false);

            BaseFull[index] = true;
            Cancel[index].SetActive(true);

            cancelvalue[index] = buttonIndex;
            // The slot just filled is already marked full, so this turns off the button of the
            // other slot if it is empty. A second placement then needs a fresh DoSomething call;
            // together with hiding the list button, this keeps one potion out of both slots.
            if (BaseFull[0] == false)
            {
                BaseSlots[0].GetComponent<Button>().enabled = false;
            }
            else if (BaseFull[1] == false)
            {
                BaseSlots[1].GetComponent<Button>().enabled = false;
            }

            SlotsBack[0].GetComponent<Image>().sprite = buttonNormal;
            SlotsBack[1].GetComponent<Image>().sprite = buttonNormal;
        }
    }

    /// <summary>
    /// Empties slot index. The hidden potion button returns with its normal look, the slot image
    /// becomes fully transparent, and the slot button stays off until the next DoSomething.
    /// </summary>
    public void Cancels(int index)
    {
        if (GameControl.control.soundMusic[1] == true)
        {
            buttonclicks.PlayOneShot(buttonclick, 1F);
        }

        Cancel[index].SetActive(false);

        itemList[cancelvalue[index]].gameObject.SetActive(true);
        itemList[cancelvalue[index]].gameObject.GetComponent<Image>().sprite = buttonNormal;

        color = BaseSlots[index].GetComponent<Image>().color;
        color.a = 0f;
        BaseSlots[index].GetComponent<Image>().color = color;

        baseValue[index] = 0;

        BaseFull[index] = false;

        BaseSlots[index].GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// Does nothing unless both slots are full. A matching unordered pair marks the inputs in
    /// itemCreated, appends the result through CraftList, marks the result available, clears both
    /// slots and shows a green message. Any other pair shows a red message. TextReset clears either
    /// message after a second.
    /// </summary>
    public void CraftButton()
    {
        if (GameControl.control.soundMusic[1] == true)
        {
            buttonclicks.PlayOneShot(buttonclick, 1F);
        }

        int a = baseValue[0];
        int b = baseValue[1];
        Debug.Log(baseValue[0]);
        Debug.Log(baseValue[1]);

        if(BaseFull[0] == true && BaseFull[1] == true)
        {
            // Pairs of base ids 0..7 give ids 9..12, and both inputs are set true so Awake stops
            // listing them. Example: slots holding 3 and 2 give a = 3, b = 2. That matches the
            // second branch, which adds potion 10 and sets itemCreated[2], [3] and [10].
            if ((a == 0 && b == 1) || (a == 1 && b == 0))
            {
                GameControl.control.itemCreated[0] = true;
                GameControl.control.itemCreated[1] = true;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 9);
                GameControl.control.itemCreated[9] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                // The Cancel objects are hidden without calling Cancels, so the input buttons stay
                // inactive and the consumed potions drop out of the list for this session.
                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                StartCoroutine(TextReset());
            }
            else if ((a == 2 && b == 3) || (a == 3 && b == 2))
            {
                GameControl.control.itemCreated[2] = true;
                GameControl.control.itemCreated[3] = true;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 10);
                GameControl.control.itemCreated[10] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                StartCoroutine(TextReset());
            }
            else if ((a == 4 && b == 5) || (a == 5 && b == 4))
            {
                GameControl.control.itemCreated[4] = true;
                GameControl.control.itemCreated[5] = true;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 11);
                GameControl.control.itemCreated[11] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                StartCoroutine(TextReset());
            }
            else if ((a == 6 && b == 7) || (a == 7 && b == 6))
            {
                GameControl.control.itemCreated[6] = true;
                GameControl.control.itemCreated[7] = true;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 12);
                GameControl.control.itemCreated[12] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                StartCoroutine(TextReset());
            }
            else if ((a == 8 && b == 9) || (a == 9 && b == 8))
            {
                GameControl.control.itemCreated[8] = true;
                GameControl.control.itemCreated[9] = false;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 13);
                GameControl.control.itemCreated[13] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                StartCoroutine(TextReset());
            }
            else if ((a == 11 && b == 10) || (a == 10 && b == 11))
            {
                GameControl.control.itemCreated[10] = false;
                GameControl.control.itemCreated[11] = false;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 14);
                GameControl.control.itemCreated[14] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                StartCoroutine(TextReset());
            }
            else if ((a == 14 && b == 12) || (a == 12 && b == 14))
            {
                GameControl.control.itemCreated[12] = false;
                GameControl.control.itemCreated[14] = false;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 15);
                GameControl.control.itemCreated[15] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                StartCoroutine(TextReset());
            }
            else if ((a == 13 && b == 15) || (a == 15 && b == 13))
            {
                GameControl.control.itemCreated[13] = false;
                GameControl.control.itemCreated[15] = false;

                itemList.Add(new item());
                CraftList(itemList.Count - 1, 16);
                GameControl.control.itemCreated[16] = true;

                color = BaseSlots[0].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[0].GetComponent<Image>().color = color;

                color = BaseSlots[1].GetComponent<Image>().color;
                color.a = 0f;
                BaseSlots[1].GetComponent<Image>().color = color;

                Cancel[0].SetActive(false);
                Cancel[1].SetActive(false);

                BaseSlots[0].GetComponent<Button>().enabled = false;
                BaseSlots[1].GetComponent<Button>().enabled = false;

                BaseFull[0] = false;
                BaseFull[1] = false;

                text.color = Color.green;
                text.text = "CRAFTED";

                // Only this final recipe changes high_level. Nothing in this class calls
                // GameControl.Save.
                GameControl.control.high_level = 12;

                StartCoroutine(TextReset());
            }
            else
            {
                // A failed match leaves both slots filled, so the player can cancel one and try
                // another pair.
                text.color = Color.red;
                text.text = "NOT AVALIEBLE";
                StartCoroutine(TextReset());
            }
        }
    }

    /// <summary>
    /// Waits one second of scaled time, then clears the message; the text color stays as it was
    /// until the next message sets it.
    /// </summary>
    private IEnumerator TextReset()
    {
        yield return new WaitForSeconds(1f);
        text.text = string.Empty;
    }
}
