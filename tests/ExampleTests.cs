/*
 * Tests two example scenes. InventoryTests start the inventory scene and read equipment slots,
 * attachment points and slot labels. They then change fields on live components, such as nulling
 * an equipment or storage reference or clearing the item database, to see that clicks then leave
 * things alone. TweensTests step time with waits and check the scale button's rect, the cube's
 * punches and the sphere's turn-then-move path.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests
{
    static InvEquipment Equipment() { return Scene.All<InvEquipment>()[0]; }

    static Transform Point(string name) { return Scene.Find(name).transform; }

    [Fact]
    public void EquipItemsEquipsEachNamedItemAndSkipsUnknownIds()
    {
        Program.Run("Inventory");
        InvGameItem sword = Equipment().GetItem(InvBaseItem.Slot.Weapon), shield = Equipment().GetItem(InvBaseItem.Slot.Shield);
        Assert.Equal(new[] { "Sword", "Shield" }, new[] { sword.baseItem.name, shield.baseItem.name });
        // Each item's level range differs: sword 1 to 10, shield 5 to 15, quality index 0 to 11.
        Assert.InRange(sword.itemLevel, 1, 10);
        Assert.InRange(shield.itemLevel, 5, 15);
        Assert.InRange((int)sword.quality, 0, 11);
        // No EquipItems component remains once the scene has started.
        Assert.Empty(Scene.All<EquipItems>());
        // An EquipItems added at run time acts on the next frame: id 99 is logged and skipped
        // while id 3 still equips the Helmet, and the object then has an InvEquipment.
        EquipItems unknown = new GameObject("Other").AddComponent<EquipItems>();
        unknown.itemIDs = new[] { 99, 3 };
        Assert.Contains("Can't resolve the item ID of 99", Program.Run(null, "wait 0.02"));
        Assert.Equal("Helmet", unknown.GetComponent<InvEquipment>().GetItem(InvBaseItem.Slot.Head).baseItem.name);
    }

    [Fact]
    public void ButtonEquipsARandomItemOfTheFirstDatabaseOnlyWithEquipmentAndItems()
    {
        Program.Run("Inventory");
        InvGameItem[] before = new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head }.Select(Equipment().GetItem).ToArray();
        Program.Execute("click Button");
        InvGameItem[] after = new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head }.Select(Equipment().GetItem).ToArray();
        // Exactly one slot must change, and its base item must be the entry at that id in the
        // first database.
        InvGameItem added = Assert.Single(after.Except(before));
        Assert.Same(InvDatabase.list[0].items[added.id], added.baseItem);
        // With no equipment reference, or later with the first database emptied, a click must
        // leave the equipped item as it was.
        Scene.All<EquipRandomItem>()[0].equipment = null;
        Program.Execute("click Button");
        Assert.Same(added, Equipment().GetItem(added.baseItem.slot));
        Scene.All<EquipRandomItem>()[0].equipment = Equipment();
        InvDatabase.list[0].items.Clear();
        Program.Execute("click Button");
        Assert.Same(added, Equipment().GetItem(added.baseItem.slot));
    }

    [Fact]
    public void AttachmentPointsHoldOneCopyOfTheEquippedItemsPrefab()
    {
        Program.Run("Inventory");
        Transform point = Point("WeaponPoint");
        Assert.Equal("SwordModel", Assert.Single(Enumerable.Range(0, point.childCount).Select(point.GetChild)).name);
        Assert.Equal(Vector3.zero, point.GetChild(0).localPosition);
        Assert.Equal(0, Point("HeadPoint").childCount);
        InvBaseItem axe = InvDatabase.FindByID(2), sword = InvDatabase.FindByID(0);
        Equipment().Equip(new InvGameItem(2, axe));
        Program.Execute("wait 0.02");
        Assert.Equal("AxeModel", Assert.Single(Enumerable.Range(0, point.childCount).Select(point.GetChild)).name);
        Transform copy = point.GetChild(0);
        // Equipping another game item with the same base item keeps the existing model copy
        // instead of making a new one.
        Equipment().Equip(new InvGameItem(2, axe));
        Program.Execute("wait 0.02");
        Assert.Same(copy, Assert.Single(Enumerable.Range(0, point.childCount).Select(point.GetChild)));
    }

    [Fact]
    public void SlotsShowTheirItemsAndClicksSwapThemThroughTheCursor()
    {
        Program.Run("Inventory", "wait 0.02");
        string sword = Scene.Label("Label#1");
        Assert.EndsWith("Sword", sword);
        Assert.EndsWith("Shield", Scene.Label("Label#2"));
        Assert.Equal("", Scene.Label("Label#4"));
        // Clicking the weapon slot picks the sword up and clicking storage slot 2 puts it down
        // there; the second sequence swaps the shield in and carries the sword back.
        Program.Run(null, "click WeaponSlot", "click StorageSlot#2");
        Assert.Equal("", Scene.Label("Label#1"));
        Assert.Equal(sword, Scene.Label("Label#5"));
        Program.Run(null, "click ShieldSlot", "click StorageSlot#2", "click WeaponSlot");
        Assert.Equal(sword, Scene.Label("Label#1"));
        Assert.EndsWith("Shield", Scene.Label("Label#5"));
        // With the first storage slot's storage removed, the item picked up from slot 2 cannot be
        // put down and stays held; held is static, so it is cleared so later tests do not inherit
        // it.
        Scene.All<UIStorageSlot>()[0].storage = null;
        Program.Run(null, "click StorageSlot#2", "click StorageSlot#1");
        Assert.Equal("", Scene.Label("Label#4"));
        Assert.EndsWith("Shield", UIItemSlot.held.name);
        UIItemSlot.held = null;
    }
}

public class TweensTests
{
    [Fact]
    public void ScaleButtonTweensItsRectToOnePointThreeTimesItsSize()
    {
        Program.Run("Tweens", "tap 500 500", "wait 0.3");
        // The button starts at 100 × 50 and after the click grows towards 1.3 times that, 130 ×
        // 65, passing through in-between widths after 0.1 s.
        Assert.Equal("(0, 0, 100, 50)", Engine.Controls.Single().Key.ToString());
        Program.Execute("tap 10 790");
        Program.Execute("wait 0.1");
        Assert.InRange(Engine.Controls.Single().Key.width, 100.1f, 129.9f);
        Program.Execute("wait 0.2");
        Assert.Equal("(0, 0, 130, 65)", Engine.Controls.Single().Key.ToString());
    }

    [Fact]
    public void KeysPunchTheCubesScaleRotationAndPositionOutAndBack()
    {
        Program.Run("Tweens");
        Transform cube = Scene.Find("Cube").transform;
        // Each key logs its punch and displaces the cube within 0.5 s, and one second later all
        // three values are back at rest.
        Assert.Contains("scale punch!", Program.Run(null, "key S", "wait 0.5"));
        Assert.True(cube.localScale.x > 1.5f);
        Assert.Contains("rotate punch!", Program.Run(null, "key R", "wait 0.5"));
        Assert.NotEqual(Vector3.zero, cube.localEulerAngles);
        Assert.Contains("move punch!", Program.Run(null, "key M", "wait 0.5"));
        Assert.True(cube.localPosition.z > 0.5f);
        Program.Execute("wait 1");
        Assert.Equal(new[] { Vector3.one, Vector3.zero, Vector3.zero }, new[] { cube.localScale, cube.localEulerAngles, cube.localPosition });
    }

    [Fact]
    public void SphereTurnsAboutTheForwardAxisThenMoves()
    {
        Program.Run("Tweens", "wait 1");
        Transform sphere = Scene.Find("Sphere1").transform;
        // After one second the sphere has turned to 270° about z without moving; it then moves and
        // reaches (2, 0, 7) by 2.1 s.
        Assert.Equal(270f, sphere.localEulerAngles.z, 1);
        Assert.Equal(Vector3.zero, sphere.position);
        Program.Execute("wait 0.5");
        Assert.InRange(sphere.position.z, 1f, 6f);
        Program.Execute("wait 0.6");
        Assert.Equal(new Vector3(2, 0, 7), sphere.position);
    }
}
