/*
 * Builds two test scenes from code, each under a root that stays inactive while its components and
 * fields are set and is switched on only at the end. BuildFork fills its root with localised text
 * components, each given a StringID, a unit and line id, or a numeric id, plus EZ GUI text buttons
 * made by TextControl. BuildBridgeEdge builds a dialog FSM with a DialogManager, a message FSM, a
 * plaque, a node tree, a speech balloon and lip frames. The balloon and lips are driven by
 * PlayMaker FSMs whose states send messages by name to the components beside them, and TextChild
 * gives the plaque and balloon their text mesh child.
 */
using Actions;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Localised text (G18) in Fork: labels, text buttons (one disabled) and text meshes filled from
    /// the language files. Dialogs and messages (G14) in BridgeEdge: subtitles with a skip button,
    /// message boxes, a plaque, a speech balloon (shown at the start, a line a click) and lip frames
    /// (a click stops or starts them).
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildFork()
        {
            SceneCamera();
            var root = new GameObject("Texts");
            // Unity defers Awake on components added to an inactive object until the object is
            // activated, so every field set below is in place before those calls run.
            root.SetActive(false);
            // This one LabelText prefab is shared: Label and EmptyLabel both get it as their
            // _textMesh.
            GameObject text = Engine.CreatePrefab("Prefabs/Texts/LabelText", "LabelText");
            text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();

            var label = Child(root, "Label");
            label.AddComponent<BoxCollider>().center = new Vector3(5f, 6f, 0f);
            Set(label.AddComponent<Label>(), "_textMesh", text);
            Set(label.GetComponent<Label>(), "_textID", new StringID("gui", "skip"));
            // Set up like Label, but with a default StringID and no collider.
            var empty = Child(root, "EmptyLabel").AddComponent<Label>();
            Set(empty, "_textMesh", text);
            Set(empty, "_textID", new StringID());

            var textLabel = Child(root, "TextLabel").AddComponent<TextLabel>();
            textLabel.TextID = new StringID("label", "line");
            Set(textLabel, "_stringWidth", 10);
            Set(Child(root, "SetTextLabel").AddComponent<SetTextLabel>(), "_textID", new StringID("label", "line"));
            var whole = Child(root, "SetTextLabelWhole").AddComponent<SetTextLabel>();
            Set(whole, "_textID", new StringID("label", "line"));
            // Same text id as SetTextLabel; only the string width differs, -1 here, where
            // SetTextLabel sets none and TextLabel sets 10.
            Set(whole, "_stringWidth", -1);

            Set(TextControl<UIButton>(root, "TextButton", 100f).AddComponent<TextButton>(), "_textID", new StringID("gui", "skip"));
            GameObject disabled = TextControl<UIButton>(root, "DisabledTextButton", -100f);
            // The private EZ GUI flag is written through Set before the TextButton is added, so
            // the control is already off when that component is created.
            Set(disabled.GetComponent<UIButton>(), "m_controlIsEnabled", false);
            Set(disabled.AddComponent<TextButton>(), "_textID", new StringID("gui", "skip"));
            Set(TextControl<UIRadioBtn>(root, "TextRadioBtn", 0f).AddComponent<TextRadioBtn>(), "_textID", new StringID("gui", "skip"));

            var font = Child(root, "ExSpriteFontLocalized");
            font.AddComponent<exSpriteFont>();
            var localized = font.AddComponent<ExSpriteFontLocalized>();
            localized.unit = "message";
            localized.messageId = "line1";
            // Ids 435, the same id ShowMessage gets in BridgeEdge, and 9999 go to two otherwise
            // identical TextMesh objects.
            TextMeshValue(root, "TextMeshValue", 435);
            TextMeshValue(root, "TextMeshValueMissing", 9999);
            root.SetActive(true);
        }

        // An EZ GUI control at (0, y), 200 by 40, its label a SpriteText child.
        private static GameObject TextControl<T>(GameObject root, string name, float y) where T : AutoSpriteControlBase
        {
            var go = Child(root, name);
            go.transform.position = new Vector3(0f, y, 0f);
            go.AddComponent<BoxCollider>().size = new Vector3(200f, 40f, 1f);
            // The SpriteText sits on a child named "text", so the label is a separate object that
            // the control's spriteText field points at.
            go.AddComponent<T>().spriteText = Child(go, "text").AddComponent<SpriteText>();
            return go;
        }

        /// <summary>
        /// A child holding a TextMesh and a TextMeshValue given the numeric id.
        /// </summary>
        private static void TextMeshValue(GameObject root, string name, int id)
        {
            var go = Child(root, name);
            go.AddComponent<TextMesh>();
            go.AddComponent<TextMeshValue>()._id = id;
        }

        private static void BuildBridgeEdge()
        {
            SceneCamera();
            var root = new GameObject("Dialogs");
            root.SetActive(false);
            // _nodeId is a static field this partial class shares across scene builders
            // (BuildConstructionSite zeroes it too), so it is reset here before this scene's Node
            // calls.
            _nodeId = 0;

            var dialog = Child(root, "Dialog");
            var fsm = dialog.AddComponent<PlayMakerFSM>();
            // "Done" is both the event and the state it leads to; Talk has no other transition.
            fsm.Fsm.AddState("Talk").AddTransition("Done", "Done");
            fsm.Fsm.AddState("Done");
            var manager = dialog.AddComponent<DialogManager>();
            manager._id = 7;
            manager.BackgroundTexture = new Texture2D();
            Child(root, "Message").AddComponent<PlayMakerFSM>().Fsm.AddState("Show").Add<ShowMessage>(a => a._id = 435);

            // The plaque, top right: its text, the click that hides it and its two clips.
            var plaque = Child(root, "Plaque");
            plaque.transform.position = new Vector3(300f, 200f, 0f);
            plaque.AddComponent<BoxCollider>().size = new Vector3(200f, 100f, 1f);
            var clips = plaque.AddComponent<Animation>();
            // Both clips are one second long; the msgPlashes component is added after them and
            // after the text child.
            clips.AddClip(new AnimationClip { length = 1f }, "msgPlashes");
            clips.AddClip(new AnimationClip { length = 1f }, "msgPlashes1");
            TextChild(plaque);
            plaque.AddComponent<msgPlashes>();

            // The level's logic: the plaque shows its text; after M, a message and a missing line.
            var logic = Child(root, "Logic");
            // The AddAction calls below give the root Sequence, in order, the plaque text, the M
            // key press, then message boxes for "line1" and "none".
            var sequence = Node<Sequence>(logic);
            sequence.root = true;
            var plases = Node<ShowPlases>(logic);
            plases.GetTargetType();
            plases.target = plaque;
            Set(plases, "_text", "Plaque text");
            sequence.AddAction(plases);
            var key = Node<KeyPress>(logic);
            Set(key, "_keyCode", KeyCode.M);
            sequence.AddAction(key);
            foreach (string line in new[] { "line1", "none" })
            {
                var box = Node<ShowMessageBox>(logic);
                Set(box, "_line", line);
                sequence.AddAction(box);
            }

            // The balloon appears as the level starts; each click on it shows its next line, taken
            // again once the change has ended.
            var balloon = Part(root, "Balloon", new Vector3(-300f, 200f, 0f));
            balloon.AddComponent<MeshRenderer>();
            balloon.AddComponent<BoxCollider>().size = new Vector3(200f, 100f, 1f);
            TextChild(balloon);
            var speech = balloon.AddComponent<SpeechBalloon>();
            Set(speech, "_unitID", "message");
            var talk = balloon.AddComponent<PlayMakerFSM>();
            // Appear sends the Appear message to the balloon and moves to Shown on FINISHED.
            talk.Fsm.AddState("Appear").Add<SendMessage>(a => a.functionName = "Appear").AddTransition("FINISHED", "Shown");
            talk.Fsm.AddState("Shown").AddTransition("MOUSE UP", "Next");
            // Next has no MOUSE UP transition, so clicks during its wait are not taken; the wait
            // length is speech.textChangeSpeed, read from the SpeechBalloon when this action is
            // set up.
            talk.Fsm.AddState("Next").Add<SendMessage>(a => a.functionName = "NextStep")
                .Add<Wait>(a => a.time = speech.textChangeSpeed).AddTransition("FINISHED", "Shown");

            // The lips: a click stops them, the next starts them again.
            var lips = Part(root, "Lips", new Vector3(-300f, 0f, 0f)).AddComponent<Lipsing>();
            lips.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 60f, 1f);
            // Two frame renderers, frame0 and frame1, are created as children and listed in that
            // order.
            lips.frames = new System.Collections.Generic.List<Renderer>();
            for (int i = 0; i < 2; i++)
                lips.frames.Add(Child(lips.gameObject, "frame" + i).AddComponent<MeshRenderer>());
            PlayMakerFSM mouth = lips.gameObject.AddComponent<PlayMakerFSM>();
            // Stop and Start each lead to the other on a click, so after the first click the
            // clicks alternate StopAnim and StartAnim.
            mouth.Fsm.AddState("Talking").AddTransition("MOUSE UP", "Stop");
            mouth.Fsm.AddState("Stop").Add<SendMessage>(a => a.functionName = "StopAnim").AddTransition("MOUSE UP", "Start");
            mouth.Fsm.AddState("Start").Add<SendMessage>(a => a.functionName = "StartAnim").AddTransition("MOUSE UP", "Stop");
            root.SetActive(true);
        }

        /// <summary>
        /// A child named "text" with a TextMesh and a MeshRenderer, which the plaque and the
        /// balloon each get.
        /// </summary>
        private static void TextChild(GameObject parent)
        {
            var text = Child(parent, "text");
            text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();
        }
    }
}
