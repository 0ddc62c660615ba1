using UnityEngine;

namespace Example
{
    /// <summary>
    /// Hidden-object scenes (G9; "HO" in the name): items to find from the HUD list, each with its
    /// label line in unit "ho" named after it, built under an inactive root and woken in order.
    /// CabinetHO, TrainHO and LockerHO are entered from a level's control (MiniGames); the door the
    /// search's end shows (after TrainHO, PlateHO's) leads back to that level.
    /// CabinetHO: consistent Cup and Key, an ordinary Vase, and a HeddenLocation that shows the Door;
    /// TrainHO: a consistent Ring, a HeddenLocation that shows the Gate and the ScreenFader that
    /// fades on to the next level (PlateHO) after the last find; PlateHO: a behaviour
    /// tree that lists the Plate, reddens its label, waits for the find and clears the list, and
    /// the Door back to TrainHO's level; LockerHO: a consistent Clock, 29 ordinary items, a
    /// CursorLocker and the Door.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildCabinetHO()
        {
            GameObject root = HoRoot();
            HoItem(root, "Cup", -200f, true);
            HoItem(root, "Key", 0f, true);
            HoItem(root, "Vase", 200f, false);
            HoLocation(root, "Door", "CabinetHO");
            root.SetActive(true);
        }

        private static void BuildTrainHO()
        {
            GameObject root = HoRoot();
            HoItem(root, "Ring", 0f, true);
            HoLocation(root, "Gate", null);
            root.SetActive(true);
            LevelFades();
        }

        private static void BuildPlateHO()
        {
            GameObject root = HoRoot();
            _nodeId = 0;
            var plate = Child(root, "Plate");
            plate.AddComponent<MeshRenderer>();
            plate.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
            var logic = Child(root, "Logic");
            var sequence = Node<Sequence>(logic);
            sequence.root = true;
            var add = Node<AddHiddenLabel>(logic);
            add.GetTargetType();
            add.target = plate;
            Set(add, "_unit", "ho");
            Set(add, "_line", "Plate");
            Set(add, "_color", new Color(0f, 1f, 0f, 0.5f));
            var red = Node<ChangeHiddenLabelColor>(logic);
            red.GetTargetType();
            red.target = plate;
            Set(red, "_color", Color.red);
            sequence.AddAction(add);
            sequence.AddAction(red);
            sequence.AddAction(Node<HiddenObjectsColected>(logic));
            sequence.AddAction(Node<DestroyHiddenLabels>(logic));
            HoLocation(root, "Door", "TrainHO");
            root.SetActive(true);
        }

        private static void BuildLockerHO()
        {
            GameObject root = HoRoot();
            // Three rows of ten: at the game's cap of 15 labels, as many items stay unlisted as
            // are listed beside the Clock, as the label shuffle needs.
            string[] names = { "Clock", "Coin", "Hat", "Bell", "Fan", "Pipe", "Pie", "Cake", "Lamp", "Cup", "Key", "Vase",
                "Ring", "Plate", "Book", "Boot", "Brush", "Candle", "Comb", "Glove", "Jug", "Kettle", "Mask", "Mirror",
                "Needle", "Pen", "Scarf", "Shell", "Spoon", "Umbrella" };
            for (int i = 0; i < names.Length; i++)
                HoItem(root, names[i], 0f, i == 0).transform.position = new Vector3(-450f + 100f * (i % 10), 100f - 100f * (i / 10), 0f);
            Set(Child(root, "Locker").AddComponent<CursorLocker>(), "_maxClicks", 3);
            HoLocation(root, "Door", "LockerHO");
            root.SetActive(true);
        }

        private static GameObject HoRoot()
        {
            SceneCamera();
            var root = new GameObject("Scene");
            root.SetActive(false);
            return root;
        }

        // An 80-unit item at (x, 0), its label the line named after it.
        private static HiddenObject HoItem(GameObject root, string name, float x, bool consistent)
        {
            var go = Child(root, name);
            go.transform.position = new Vector3(x, 0f, 0f);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
            var item = go.AddComponent<HiddenObject>();
            Set(item, "_labelID", new StringID("ho", name));
            Set(item, "_consistent", consistent);
            return item;
        }

        // The HeddenLocation whose ActiveAction shows the door (above the items) at the last find;
        // given the search a level's control enters, the door is the exit back to it. Its TotalSaver
        // hides it at the first start and shows it again in a search restored after its end.
        private static void HoLocation(GameObject root, string door, string entered)
        {
            var shown = Child(root, door);
            shown.transform.position = new Vector3(0f, 150f, 0f);
            shown.AddComponent<MeshRenderer>();
            if (entered != null)
            {
                shown.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
                var exit = shown.AddComponent<gotolevel>();
                exit.OrLevelIndex = LevelIndex(MiniGames[entered].level);
                exit.pObject = FadePrefab();
            }
            shown.AddComponent<TotalSaver>().deactivateOnStart = true;
            var go = Child(root, "Location");
            var location = go.AddComponent<HeddenLocation>();
            Set(location, "_actionObject", new MyParams { go = shown });
            Set(location, "_endAction", new IGameAction[] { go.AddComponent<ActiveAction>() });
        }
    }
}
