// The slot game's scene that the mini-games return to (Game3), and the NGUI and LeanTween example scenes.
using System.Linq;
using MiniGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The slot game's parts; its controller is not in the code, so their callers' calls are made with call.</summary>
    static void Game3()
    {
        GameObject launcher = Obj("Launcher");
        ((GameObject)Get(Add<MiniGameLauncher>(launcher), "splashScreen")).SetActive(false);

        // The reels sit 300 units up. The five lines land at x = -240, -120, 0, 120 and 240 from
        // (i - 2) * 120.
        Transform reels = Obj("Reels", null, 0, 300).transform;
        for (int i = 0; i < 5; i++)
        {
            Line line = Obj("Line", reels, (i - 2) * 120).AddComponent<Line>();
            line.idx = i;
            line.items = Enumerable.Range(0, 7).Select(k => Add<Tile>(Obj("Tile", line.transform))).ToArray();
            for (int k = 0; k < 7; k++)
            {
                // MoveTo(k) snaps tile k to k cell heights down, so with the default 100 the strip
                // runs from 0 to -600. Random.Range excludes its int upper bound, so types are 0
                // through totalSymbols - 1.
                line.items[k].MoveTo(k);
                line.items[k].SetTileType(Random.Range(0, PayData.totalSymbols));
            }
        }

        GameObject panel = Obj("InfoPanel");
        InfoManager info = panel.AddComponent<InfoManager>();
        GameObject payTable = Obj("PayTable", panel.transform), lines = Obj("Lines", panel.transform);
        Set(info, "goPayTable", payTable);
        Set(info, "goLines", lines);
        // The pay table gets four rows 60 units apart. Each row has Label3X, Label4X and Label5X
        // columns, and each column holds a Value label.
        Set(payTable.AddComponent<PayTableInfo>(), "payInfos", Enumerable.Range(0, 4).Select(i =>
        {
            Transform pay = Obj("PayInfo", payTable.transform, 0, -60 * i).transform;
            foreach (string column in new[] { "Label3X", "Label4X", "Label5X" })
                Obj("Value", Obj(column, pay).transform).AddComponent<UILabel>();
            return pay;
        }).ToArray());
        lines.AddComponent<LineInfo>();
        // Four pages of five grids give 20 entries, one for each row of PayData.line. Each grid is
        // 150 units apart and holds five sprites at x = 25 to 125 plus a label.
        for (int page = 0; page < 4; page++)
        {
            Transform infos = Obj("LineInfos" + page, lines.transform).transform;
            for (int grid = 0; grid < 5; grid++)
            {
                Transform sprites = Obj("SpriteGrid" + grid, infos, grid * 150).transform;
                for (int i = 1; i <= 5; i++) Obj("Sprite" + i, sprites, i * 25).AddComponent<UISprite>();
                Obj("Label", sprites).AddComponent<UILabel>();
            }
        }
        // The info panel is hidden only after all its children exist.
        panel.SetActive(false);

        HighlightLine highlight = Obj("HighlightLine").AddComponent<HighlightLine>();
        for (int i = 0; i < 5; i++) Obj("LineRenderer", highlight.transform).AddComponent<LineRenderer>().enabled = false;
        // The six path points zigzag: (0,0), (1,1), (2,0), (3,1), (4,0), (5,1).
        highlight.path = Enumerable.Range(0, 6).Select(i => new Vector3(i, i % 2, 0)).ToArray();

        Add<BubbleLight>(Obj("BubbleLight")).SetBlink(true);
        Obj("SetResolution").AddComponent<SetResolution>();
        Obj("Effect").AddComponent<DelayDestroy>();
    }

    /// <summary>NGUI's equipment example.</summary>
    static void Inventory()
    {
        GameObject character = Obj("Character");
        InvDatabase database = Obj("Database").AddComponent<InvDatabase>();
        GameObject Model(string name) { return Engine.Prefab(Obj(name)); }
        // Only the sword, shield and axe carry attachment models; the helmet's attachment stays
        // null.
        database.items.Add(new InvBaseItem { id = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10, attachment = Model("SwordModel") });
        database.items.Add(new InvBaseItem { id = 1, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 5, maxItemLevel = 15, attachment = Model("ShieldModel") });
        database.items.Add(new InvBaseItem { id = 2, name = "Axe", slot = InvBaseItem.Slot.Weapon, minItemLevel = 10, maxItemLevel = 20, attachment = Model("AxeModel") });
        database.items.Add(new InvBaseItem { id = 3, name = "Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 1, maxItemLevel = 5 });
        InvEquipment equipment = character.AddComponent<InvEquipment>();
        // EquipItems lists ids 0 and 1, which are the sword and the shield.
        character.AddComponent<EquipItems>().itemIDs = new[] { 0, 1 };
        InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head };
        foreach (InvBaseItem.Slot slot in slots)
            Obj(slot + "Point", character.transform).AddComponent<InvAttachmentPoint>().slot = slot;
        Obj("Button").AddComponent<EquipRandomItem>().equipment = equipment;
        foreach (InvBaseItem.Slot slot in slots)
        {
            UIEquipmentSlot ui = Obj(slot + "Slot").AddComponent<UIEquipmentSlot>();
            ui.equipment = equipment;
            ui.slot = slot;
            ui.label = Obj("Label", ui.transform).AddComponent<UILabel>();
        }
        UIItemStorage storage = Obj("Storage").AddComponent<UIItemStorage>();
        // Three storage slots 60 units apart take indices 0 to 2. UIItemStorage.Replace pads its
        // list with nulls when a higher index is used first.
        for (int i = 0; i < 3; i++)
        {
            UIStorageSlot ui = Obj("StorageSlot", storage.transform, i * 60).AddComponent<UIStorageSlot>();
            ui.storage = storage;
            ui.slot = i;
            ui.label = Obj("Label", ui.transform).AddComponent<UILabel>();
        }
    }

    /// <summary>LeanTween's examples.</summary>
    static void Tweens()
    {
        Obj("Menu").AddComponent<MenuSimpleCSharp>();
        Obj("Cube").AddComponent<PunchTester>();
        Obj("Sphere1");
        Obj("Example").AddComponent<ExampleRigidbodyCS>();
    }
}
