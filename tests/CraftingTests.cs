/*
 * Builds the crafting screen as a CreateScrollList with its button prefab, slots and message text,
 * then drives it through item clicks, BaseSlot, Cancels and CraftButton. Results are read back
 * from the visible items and from GameControl's flags. Listed is what the player would see,
 * counting only active items. Place chains the two clicks that move one potion into a slot.
 * OpenScreen can be called again to see what a fresh screen lists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CraftingTests : SceneTest
{
    /// <summary>
    /// Nineteen sprites, one per potion index, matching the nineteen itemCreated flags that
    /// NewControl gives GameControl.
    /// </summary>
    readonly Sprite[] potionSprites = Enumerable.Range(0, 19).Select(i => new Sprite { name = "potion " + i }).ToArray();

    static GameObject NewImage(string name)
    {
        GameObject image = new GameObject(name);
        image.AddComponent<Image>();
        return image;
    }

    static GameObject NewSlot(string name)
    {
        GameObject slot = NewImage(name);
        // Slot buttons start disabled; selecting a potion is what enables them.
        slot.AddComponent<Button>().enabled = false;
        return slot;
    }

    /// <summary>
    /// The crafting screen as its scene holds it, with the craft button prefab.
    /// </summary>
    CreateScrollList OpenScreen()
    {
        GameObject screen = new GameObject("Craft");
        // The screen stays inactive while its fields are filled, so Unity holds back the list's
        // Awake until every reference is in place.
        screen.SetActive(false);
        CreateScrollList list = screen.AddComponent<CreateScrollList>();
        list.craftbuttons = Host.Prefab("CraftButton");
        list.craftbuttons.AddComponent<Image>();
        CraftItemScript prefabItem = list.craftbuttons.AddComponent<CraftItemScript>();
        prefabItem.button = list.craftbuttons.AddComponent<Button>();
        prefabItem.faceImage = Child(list.craftbuttons, "Face", Vector3.zero).AddComponent<Image>();
        list.Panel = new GameObject("Panel").transform;
        list.potionSprites = potionSprites;
        list.BaseSlots = new[] { NewSlot("Slot0"), NewSlot("Slot1") };
        list.SlotsBack = new[] { NewImage("Back0"), NewImage("Back1") };
        list.Cancel = new[] { new GameObject("Cancel0"), new GameObject("Cancel1") };
        list.BaseFull = new bool[2];
        list.baseValue = new int[2];
        list.cancelvalue = new int[2];
        list.text = new GameObject("Message").AddComponent<Text>();
        list.buttonGlow = new Sprite();
        list.buttonNormal = new Sprite();
        screen.SetActive(true);
        return list;
    }

    static int[] Listed(CreateScrollList list)
    {
        return list.itemList.Where(i => i.gameObject.activeSelf).Select(i => i.value).ToArray();
    }

    static void Place(CreateScrollList list, int potion, int slot)
    {
        // Selects the listed item with that value, then clicks the slot. If the slot is full, the
        // item stays listed.
        list.itemList.First(i => i.value == potion).gameObject.GetComponent<Button>().onClick.Invoke();
        list.BaseSlot(slot);
    }

    [Fact]
    public void ListedPotionsCraftIntoANewOne_AndTheMessageClearsAfterASecond()
    {
        GameControl control = NewControl();
        // With two potions, items 0 and 1 are listed.
        control.potions = 2;
        CreateScrollList list = OpenScreen();
        Assert.Equal(new[] { 0, 1 }, Listed(list));
        GameObject second = list.itemList[1].gameObject;
        Assert.Same(potionSprites[1], second.GetComponent<CraftItemScript>().faceImage.sprite);
        Assert.Same(list.Panel, second.transform.parent);

        second.GetComponent<Button>().onClick.Invoke();
        Assert.Same(list.buttonGlow, second.GetComponent<Image>().sprite);
        Assert.Same(list.buttonNormal, list.itemList[0].gameObject.GetComponent<Image>().sprite);
        Assert.True(list.BaseSlots[0].GetComponent<Button>().enabled);
        list.BaseSlot(0);
        // Placing puts the selected value and its sprite into the slot and hides the item from the
        // list.
        Assert.Equal(1, list.baseValue[0]);
        Assert.Same(potionSprites[1], list.BaseSlots[0].GetComponent<Image>().sprite);
        Assert.Equal(new[] { 0 }, Listed(list));

        Place(list, 0, 1);
        // Potions 0 and 1 together make potion 9. It is appended as a third item and marked
        // created along with its inputs, and both slots are emptied.
        list.CraftButton();
        Assert.Equal(new[] { 9 }, Listed(list));
        Assert.Same(potionSprites[9], list.itemList[2].face);
        Assert.True(control.itemCreated[0] && control.itemCreated[1] && control.itemCreated[9]);
        Assert.False(list.BaseFull[0] || list.BaseFull[1]);
        Assert.Equal("CRAFTED", list.text.text);
        Assert.Equal(Color.green, list.text.color);
        // The message survives the first half second and is cleared once a full second has passed.
        Host.Run(1, 0.5f);
        Assert.Equal("CRAFTED", list.text.text);
        Host.Run(1, 0.5f);
        Assert.Equal(string.Empty, list.text.text);
    }

    [Theory]
    [InlineData(2, 3, 10)]
    [InlineData(4, 5, 11)]
    [InlineData(6, 7, 12)]
    [InlineData(8, 9, 13)]
    [InlineData(10, 11, 14)]
    [InlineData(12, 14, 15)]
    [InlineData(13, 15, 16)]
    public void EachRecipeMarksItsOwnInputs_SoReopeningListsNeither(int a, int b, int made)
    {
        GameControl control = NewControl();
        control.potions = 9;
        // Inputs above 8 are crafted potions, so they are marked created first to put them on the
        // list. Base potions 0 to 8 come from potions = 9.
        int[] crafted = new[] { a, b }.Where(p => p > 8).ToArray();
        foreach (int potion in crafted)
        {
            control.itemCreated[potion] = true;
        }
        CreateScrollList list = OpenScreen();
        Place(list, a, 0);
        Place(list, b, 1);
        list.CraftButton();

        // A fresh screen lists every base and earlier crafted potion except both inputs, plus the
        // result. For 12 and 14 that is 0 to 8 and 15; for 2 and 3 it is 0, 1, 4 to 8 and 10.
        int[] expected = Enumerable.Range(0, 9).Concat(crafted).Except(new[] { a, b }).Append(made).OrderBy(p => p).ToArray();
        Assert.Equal(expected, Listed(OpenScreen()));
    }

    [Fact]
    public void AFullSlotIgnoresAClick_CancelBringsThePotionBack_AndAnUnknownPairIsNotAvailable()
    {
        NewControl().potions = 3;
        CreateScrollList list = OpenScreen();
        Place(list, 0, 0);
        // Slot 0 already holds potion 0, so this placement is ignored and potion 2 stays listed.
        Place(list, 2, 0);
        Assert.Equal(0, list.baseValue[0]);
        Assert.Equal(new[] { 1, 2 }, Listed(list));

        // Cancel empties slot 0 and lists potion 0 again.
        list.Cancels(0);
        Assert.False(list.BaseFull[0]);
        Assert.Equal(new[] { 0, 1, 2 }, Listed(list));

        Place(list, 0, 0);
        Place(list, 2, 1);
        // No recipe takes 0 and 2. The message turns red, and both potions stay in their slots,
        // leaving only 1 listed.
        list.CraftButton();
        Assert.Equal("NOT AVALIEBLE", list.text.text);
        Assert.Equal(Color.red, list.text.color);
        Assert.Equal(new[] { 1 }, Listed(list));
    }
}
