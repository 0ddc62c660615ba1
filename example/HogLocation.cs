using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The newer search (G9 part 2) in the level Mine: a HogLocation root over consistent Cup and Key,
    /// ordinary Pie, dessert Cake and Lamp gated on L27_isFireBurn, each item but Lamp the target of a
    /// ClickDetection in a root Sequence (it gives the Active cursor over the item). Logic's FSM checks
    /// HiddenCompleteTest ("Check", then every frame in "Search" until "Done"), recolours its owner's
    /// label on HIDE and clears the list on CLEAR, which the dessert's click sends; Key's FSM reddens
    /// Key's label on HIDE, which a click on the curtain above the items sends to all.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildMine()
        {
            SceneCamera();
            var root = new GameObject("Location");
            root.SetActive(false);
            root.AddComponent<HogLocation>();
            _nodeId = 0;
            var logic = Child(root, "Logic");
            Set(HogItem(root, logic, "Cup", -300f), "_consistent", true);
            HogObject key = HogItem(root, logic, "Key", -150f);
            Set(key, "_consistent", true);
            HogItem(root, logic, "Pie", 0f);
            HogObject cake = HogItem(root, logic, "Cake", 150f);
            Set(cake, "_dessert", true);
            HogObject lamp = HogItem(root, null, "Lamp", 300f);
            Set(lamp, "_isDisabledUntil", true);
            Set(lamp, "_boolName", GlobalBool.L27_isFireBurn);

            Fsm check = logic.AddComponent<PlayMakerFSM>().Fsm;
            check.AddState("Check").Add<HiddenCompleteTest>(a => { a.isTrue = FsmEvent.GetFsmEvent("isTrue"); a.isFalse = FsmEvent.GetFsmEvent("isFalse"); })
                .AddTransition("isTrue", "Done").AddTransition("isFalse", "Search");
            check.AddState("Search").Add<HiddenCompleteTest>(a => { a.isTrue = FsmEvent.GetFsmEvent("isTrue"); a.everyFrame = true; })
                .AddTransition("isTrue", "Done");
            check.AddState("Done").AddTransition("CLEAR", "Clear");
            check.AddState("Clear").Add<ClearHiddenLabels>();
            HideLabelState(check, "Check");
            Fsm keyFsm = key.gameObject.AddComponent<PlayMakerFSM>().Fsm;
            keyFsm.AddState("Idle");
            HideLabelState(keyFsm, "Idle");
            // The dessert found ends the search: CLEAR. The curtain drawn hides the key: HIDE.
            Pressed(cake.gameObject).Add<SendEventToAll>(a => a.sendEvent = "CLEAR");
            Control(root, "Curtain", new Vector3(-150f, 200f, 0f), new Vector2(100f, 60f)).Add<SendEventToAll>(a => a.sendEvent = "HIDE");
            root.SetActive(true);
        }

        // On HIDE from any state, SetHiddenLabelColor (Hidden) on the FSM's owner, then back.
        private static void HideLabelState(Fsm fsm, string back)
        {
            fsm.AddGlobalTransition("HIDE", "Hide");
            fsm.AddState("Hide").Add<SetHiddenLabelColor>(a => { a.gameObject = new FsmOwnerDefault(); a.color = HiddenLabelColor.Hidden; })
                .AddTransition("FINISHED", back);
        }

        // An 80-unit item at (x, 0), labelled by its line in unit "ho"; given the logic object, the
        // target of a ClickDetection in a root Sequence there.
        private static HogObject HogItem(GameObject root, GameObject logic, string name, float x)
        {
            var go = Child(root, name);
            go.transform.position = new Vector3(x, 0f, 0f);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
            var item = go.AddComponent<HogObject>();
            Set(item, "_labelID", new StringID("ho", name));
            if (logic != null)
            {
                var click = Node<ClickDetection>(logic);
                click.GetTargetType();
                click.target = go;
                var sequence = Node<Sequence>(logic);
                sequence.root = true;
                sequence.AddAction(click);
            }
            return item;
        }
    }
}
