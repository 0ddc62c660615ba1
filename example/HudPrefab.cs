using System;
using System.Collections.Generic;
using Actions;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// __Services/__HUD, as the prefab holds it, on the HUD layer (HUD camera), one method a part:
    /// the bottom panel (panel: tab toggle, hidden-object list, tabInventory with Lock, arrows and
    /// the bar), the book with its task lift and diary, the hint and skip buttons, the info panel,
    /// the popup menu (in the services root's GameMenu strip), and the prefabs they instantiate
    /// (message box, labels, windows, open book).
    /// The screen is 1024 by 768 units, the centre at (0, 0); the panel strip is below y -250.
    /// </summary>
    public static partial class GameHost
    {
        private static HUDInstance BuildHud(GameObject root, GameObject exitWindow, GameObject fade)
        {
            var go = Part(root, "__HUD");
            var hud = go.AddComponent<HUDInstance>();
            HUDPanel panel = BuildPanel(go);
            Toggle toggle = BuildTabToggle(panel.gameObject);
            Set(hud, "_panel", panel);
            Set(hud, "_tabToggle", toggle);
            Set(hud, "_tabInventory", BuildInventoryPanel(panel, toggle));
            Set(hud, "_tabList", BuildTabList(panel.gameObject, toggle));
            Set(hud, "_book", BuildBook(go));
            Set(hud, "_messageBoxPrefab", BuildMessageBox());
            Set(hud, "_ingamePopUpMenu", BuildPopUpMenu(BuildSlidingMenu(root), exitWindow, fade));
            Set(hud, "_infoPanel", BuildInfoPanel(go));
            Set(hud, "_fadePrefab", fade);
            BuildHintButtons(go, hud);
            BuildMapButton(go);
            SetLayer(go, "HUD");
            return hud;
        }

        // __HUD/panel (HUDPanel finds it by this path): a 720-wide strip at the screen's bottom that
        // starts out (_outPos: HUDPanel's tall collider reaches y -310) and slides in to _inPos
        // (its short collider's top at y -255, the HUD strip CursorLocker and ZoomZone leave alone).
        private static HUDPanel BuildPanel(GameObject hud)
        {
            var go = Part(hud, "panel", new Vector3(0f, -420f, 0f));
            go.AddComponent<BoxCollider>().size = new Vector3(720f, 220f, 0f);
            var panel = go.AddComponent<HUDPanel>();
            Set(panel, "_inPos", new Vector3(0f, -325f, 0f));
            Set(panel, "_outPos", new Vector3(0f, -420f, 0f));
            return panel;
        }

        // The toggle between the hidden-object list (on) and the inventory (off), left of the panel;
        // its sprite sheet has one frame a Toggle.State.
        private static Toggle BuildTabToggle(GameObject panel)
        {
            var go = Part(panel, "tabToggle", new Vector3(-400f, 40f, -10f));
            go.AddComponent<BoxCollider>().size = new Vector3(60f, 40f, 1f);
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D(300, 40) { name = "tabToggle" } };
            var frames = new Vector4[Enum.GetValues(typeof(Toggle.State)).Length];
            for (int i = 0; i < frames.Length; i++)
                frames[i] = new Vector4(i * 60f, 0f, 60f, 40f);
            Set(go.AddComponent<SpriteSheet>(), "_frames", frames);
            return go.AddComponent<Toggle>();
        }

        // panel/tabInventory: the Lock (layer HUD, the collider HUDPanel keeps the panel in for; a click
        // reads the profile's lock and switches it through SetPanelLock), the
        // scroll arrows and the bar, an Inventory of four 50-wide slots whose tools sit 10 units in
        // front of it. ToolPrefabList holds the tool prefabs (Tools.cs).
        private static TabInventory BuildInventoryPanel(HUDPanel panel, Toggle toggle)
        {
            var tab = Part(panel.gameObject, "tabInventory");
            var lockObject = Part(tab, "Lock", new Vector3(330f, 40f, -10f));
            BoxCollider locker = lockObject.AddComponent<BoxCollider>();
            locker.size = new Vector3(30f, 30f, 1f);
            FsmState lockPressed = Pressed(lockObject);
            var lockFsm = lockObject.GetComponent<PlayMakerFSM>();
            lockFsm.FsmVariables.Add(new FsmBool("locked"));
            lockPressed.Add<GetInvIsLocked>(a => a.store = new FsmBool("locked")).Add<BoolTest>(a =>
            {
                a.boolVariable = new FsmBool("locked");
                a.isTrue = FsmEvent.GetFsmEvent("Unlock");
                a.isFalse = FsmEvent.GetFsmEvent("Lock");
            }).AddTransition("Unlock", "Unlock").AddTransition("Lock", "Lock");
            foreach (string state in new[] { "Unlock", "Lock" })
                lockFsm.Fsm.AddState(state).AddTransition("FINISHED", "Idle")
                    .Add<SendMessage>(a => { a.gameObject = Target(panel.gameObject); a.functionName = "SetPanelLock"; a.parameter = state == "Lock"; });
            var bar = Part(tab, "Inventory");
            bar.AddComponent<BoxCollider>().size = new Vector3(230f, 60f, 1f);
            var inventory = bar.AddComponent<Inventory>();
            Set(inventory, "_hudPanel", panel);
            Set(inventory, "_newToolWindowPrefab", BuildNewToolWindow());
            Set(inventory, "_offset", new Vector3(0f, 0f, -10f));
            inventory.ToolPrefabList = BuildToolPrefabs();
            var tabInventory = tab.AddComponent<TabInventory>();
            Set(tabInventory, "_tabToggle", toggle);
            Set(tabInventory, "_inventory", inventory);
            Set(tabInventory, "_scrollLeft", InventoryArrow(tab, "arrowLeft", -145f));
            Set(tabInventory, "_scrollRight", InventoryArrow(tab, "arrowRight", 145f));
            Set(panel, "_tabInventory", tabInventory);
            Set(panel, "_locker", locker);
            return tabInventory;
        }

        private static InventoryButton InventoryArrow(GameObject tab, string name, float x)
        {
            var go = Part(tab, name, new Vector3(x, 0f, -10f));
            go.AddComponent<BoxCollider>().size = new Vector3(30f, 50f, 1f);
            return go.AddComponent<InventoryButton>();
        }

        // The caption a new tool stops under (at (8, 69)): ItemName holds the text as a TextMesh
        // (TakenToolFlight) and a SpriteText (ToolTeleport).
        private static GameObject BuildNewToolWindow()
        {
            GameObject window = Engine.CreatePrefab("Prefabs/HUD/NewToolWindow", "NewToolWindow");
            window.transform.position = new Vector3(8f, 130f, -80f);
            window.AddComponent<MeshRenderer>();
            var name = Part(window, "ItemName", new Vector3(0f, 0f, -1f));
            name.AddComponent<TextMesh>();
            name.AddComponent<MeshRenderer>();
            name.AddComponent<SpriteText>();
            SetLayer(window, "HUD");
            return window;
        }

        // panel/tabList: the hidden-object labels, five columns of 110 by 20 across the panel.
        private static TabList BuildTabList(GameObject panel, Toggle toggle)
        {
            var go = Part(panel, "tabList", new Vector3(-275f, 30f, 0f));
            var tabList = go.AddComponent<TabList>();
            Set(tabList, "_tabToggle", toggle);

            GameObject label = Engine.CreatePrefab("Prefabs/HUD/HOLabel", "HOLabel");
            label.AddComponent<TextMesh>();
            label.AddComponent<MeshRenderer>();
            Set(tabList, "_hoLabelPrefab", label);

            GameObject strike = Engine.CreatePrefab("Prefabs/HUD/LabelStrike", "LabelStrike");
            strike.AddComponent<MeshFilter>();
            strike.AddComponent<MeshRenderer>();
            Set(tabList, "_labelStrikePrefab", strike);

            GameObject effect = Engine.CreatePrefab("Prefabs/HUD/HiddenLabelEffect", "HiddenLabelEffect");
            effect.AddComponent<ParticleEmitter>().emit = false;
            effect.AddComponent<ParticleRenderer>();
            Set(tabList, "_hiddenLabelEffectPrefab", effect);
            return tabList;
        }

        // The diary icon left of the panel (Book, with the open-book prefab and the task lift; a click
        // opens the book), and BG/DiaryAnimate over it, whose FSM AddBookRecord fires.
        private static Book BuildBook(GameObject hud)
        {
            var diary = Part(Part(hud, "BG"), "DiaryAnimate", new Vector3(-470f, -320f, -5f));
            Listen(diary, "Fire");

            var go = Part(hud, "Book", new Vector3(-470f, -320f, -10f));
            go.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
            Pressed(go).Add<SendMessage>(a => a.functionName = "CreateBook");
            var book = go.AddComponent<Book>();
            Set(book, "_openBookPrefab", BuildOpenBook());
            Set(book, "_taskLiftSystem", BuildTaskLift(hud));
            Set(book, "_frameDelays", new float[0]);
            return book;
        }

        // The task lift, top left: the active tasks rise as TaskList entries, new ones show as
        // TaskContainer_newTask banners, which leave after their time and tell their Parent (the
        // lift). Its lever, a click, raises the list and the next click lowers it; its FSM takes
        // "Activate" when the list is down.
        private static TaskLift BuildTaskLift(GameObject hud)
        {
            var go = Part(hud, "TaskLift", new Vector3(-350f, 250f, -10f));
            var fsm = go.AddComponent<PlayMakerFSM>().Fsm;
            fsm.AddState("Idle").AddTransition("Lever", "Raise");
            fsm.AddState("Raise").AddTransition("Lever", "Lower").Add<SendMessage>(a => a.functionName = "ShowActiveTasks");
            fsm.AddState("Lower").Add<SendMessage>(a => a.functionName = "HideList");
            fsm.AddGlobalTransition("Activate", "Idle");
            Control(go, "Lever", new Vector3(-110f, 0f, 0f), new Vector2(40f, 40f))
                .Add<SendMessage>(a => { a.gameObject = Target(go); a.functionName = "SendEvent"; a.parameter = "Lever"; });
            var lift = go.AddComponent<TaskLift>();

            lift.TaskListPrefab = Engine.CreatePrefab("Prefabs/HUD/TaskList", "TaskList");
            Listen(lift.TaskListPrefab, "LeverOff");
            Part(lift.TaskListPrefab, "TitleTask").AddComponent<exSpriteFont>();

            lift.NewTaskPrefab = Engine.CreatePrefab("Prefabs/HUD/TaskContainer_newTask", "TaskContainer_newTask");
            var banner = lift.NewTaskPrefab.AddComponent<PlayMakerFSM>();
            banner.FsmVariables.Add(new FsmGameObject("Parent"));
            banner.Fsm.AddState("Shown").Add<Wait>(a => a.time = 3f).AddTransition("FINISHED", "Leave");
            banner.Fsm.AddState("Leave").Add<SendMessage>(a => { a.gameObject = Target("Parent"); a.functionName = "OnNewTaskGoDown"; })
                .Add<ActivateGameObject>(a => a.activate = false);
            lift.NewTaskPrefab.AddComponent<exClipping>();
            Part(lift.NewTaskPrefab, "TitleTask").AddComponent<exSpriteFont>();
            SetLayer(lift.TaskListPrefab, "HUD");
            SetLayer(lift.NewTaskPrefab, "HUD");
            return lift;
        }

        // The open book (GUI layer, over the level): its FSM, which opens on the first recorded page
        // (kept under the book, so it closes with it) and fills the task history, and turns pages by
        // the page controls; the pages (one prefab a BookContents record, its diary text a TextMesh
        // with MessDiary on unit "diary"), the task history with its arrows, the close button and
        // the two tabs.
        private static GameObject BuildOpenBook()
        {
            GameObject book = Engine.CreatePrefab("Prefabs/HUD/OpenBook", "OpenBook");
            book.transform.position = new Vector3(0f, 0f, -300f);
            var fsm = book.AddComponent<PlayMakerFSM>();
            fsm.FsmVariables.Add(new FsmGameObject("CurrentPage"), new FsmGameObject("NextPage"), new FsmInt("TotalPages"), new FsmInt("MaxPermit"), new FsmInt("Page"));
            var current = Target("CurrentPage");
            fsm.Fsm.AddState("Open").Add<SendMessage>(a => { a.functionName = "GetPage"; a.intParameter = new FsmInt("Page"); })
                .Add<SetParent>(a => { a.gameObject = current; a.parent = book; })
                .Add<SendMessage>(a => { a.gameObject = Target(Part(book, "History")); a.functionName = "Init"; })
                .AddTransition("FINISHED", "Shown");
            // The page controls turn while a page lies beyond: the page got (NextPage) takes the
            // place of the one shown.
            fsm.Fsm.AddState("Shown").AddTransition("Next", "Next").AddTransition("Prev", "Prev");
            foreach (var turn in new[] { ("Next", "MaxPermit", "GetNextPage", 1, 460f), ("Prev", "", "GetPrevPage", -1, -460f) })
            {
                fsm.Fsm.AddState(turn.Item1).AddTransition("FINISHED", "Shown").AddTransition("Turn", "Turn" + turn.Item1).Add<IntCompare>(a =>
                {
                    a.integer1 = new FsmInt("Page");
                    a.integer2 = turn.Item2 == "" ? 0 : new FsmInt(turn.Item2);
                    a.lessThan = turn.Item4 > 0 ? FsmEvent.GetFsmEvent("Turn") : null;
                    a.greaterThan = turn.Item4 < 0 ? FsmEvent.GetFsmEvent("Turn") : null;
                });
                fsm.Fsm.AddState("Turn" + turn.Item1).AddTransition("FINISHED", "Turned")
                    .Add<SendMessage>(a => { a.functionName = turn.Item3; a.intParameter = new FsmInt("Page"); })
                    .Add<IntAdd>(a => { a.intVariable = new FsmInt("Page"); a.add = turn.Item4; });
                Control(book, turn.Item1.ToLowerInvariant() + "Page", new Vector3(turn.Item5, 0f, -10f), new Vector2(40f, 80f))
                    .Add<SendMessage>(a => { a.gameObject = Target(book); a.functionName = "SendEvent"; a.parameter = turn.Item1; });
            }
            fsm.Fsm.AddState("Turned").AddTransition("FINISHED", "Shown")
                .Add<DestroyObject>(a => a.gameObject = new FsmGameObject("CurrentPage"))
                .Add<SetGameObject>(a => { a.variable = new FsmGameObject("CurrentPage"); a.gameObject = new FsmGameObject("NextPage"); })
                .Add<SetParent>(a => { a.gameObject = current; a.parent = book; });

            var pages = new List<ContentOptions>();
            foreach (BookContents record in Enum.GetValues(typeof(BookContents)))
            {
                GameObject page = Engine.CreatePrefab("Prefabs/HUD/Pages/" + record, record.ToString());
                page.AddComponent<ContentOptions>().NAME = record;
                var text = Part(page, "text");
                text.AddComponent<MeshRenderer>();
                text.AddComponent<MessDiary>().labelData = new StringID("diary", record.ToString());
                SetLayer(page, "GUI");
                pages.Add(page.GetComponent<ContentOptions>());
            }
            Set(book.AddComponent<BookContent>(), "Contents", pages);

            var history = book.transform.Find("History").gameObject.AddComponent<TaskHistory>();
            history.LeftArrow = Button(history.gameObject, "LeftArrow", new Vector3(-380f, -250f, -10f), history, "OnLeftArrowPress").gameObject;
            history.RightArrow = Button(history.gameObject, "RightArrow", new Vector3(380f, -250f, -10f), history, "OnRightArrowPress").gameObject;
            history.TaskActive = TaskLine("TaskActive");
            history.TaskDone = TaskLine("TaskDone");

            UIButton close = Button(book, "closeButton", new Vector3(330f, 300f, -10f), null, "OnLeftBtnDown");
            close.scriptWithMethodToInvoke = close.gameObject.AddComponent<CloseBtnHandler>();

            TabHistory diaryTab = BookTab(book, "tabDiary", 300f, true);
            TabHistory tasksTab = BookTab(book, "tabTasks", 250f, false);
            Set(diaryTab, "_tabs", new Tab[] { tasksTab });
            Set(tasksTab, "_tabs", new Tab[] { diaryTab });
            SetLayer(book, "GUI");
            return book;
        }

        private static GameObject TaskLine(string name)
        {
            GameObject line = Engine.CreatePrefab("Prefabs/HUD/" + name, name);
            var title = Part(line, "MenuTitle");
            title.AddComponent<TextMesh>();
            title.AddComponent<MeshRenderer>();
            SetLayer(line, "GUI");
            return line;
        }

        // A book tab: a two-state toggle button that taps its TabHistory.
        private static TabHistory BookTab(GameObject book, string name, float y, bool starting)
        {
            var go = Part(book, name, new Vector3(460f, y, -10f));
            go.AddComponent<BoxCollider>().size = new Vector3(60f, 40f, 1f);
            var toggle = go.AddComponent<UIStateToggleBtn>();
            var tab = go.AddComponent<TabHistory>();
            toggle.scriptWithMethodToInvoke = tab;
            toggle.methodToInvoke = "Tap";
            Set(tab, "_isStartingOne", starting);
            return tab;
        }

        // The HUD's message box (GUI layer, centre of the screen): its text a child TextMesh.
        private static GameObject BuildMessageBox()
        {
            GameObject box = Engine.CreatePrefab("Prefabs/HUD/MessageBox", "MessageBox");
            box.transform.position = new Vector3(0f, 0f, -200f);
            box.AddComponent<BoxCollider>().size = new Vector3(600f, 200f, 1f);
            box.AddComponent<MeshRenderer>();
            var text = Part(box, "text", new Vector3(0f, 0f, -1f));
            TextMesh textMesh = text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();
            Set(box.AddComponent<MessageBox>(), "_textMesh", textMesh);
            SetLayer(box, "GUI");
            return box;
        }

        // The options popup in the game menu strip (GameMenu, top of the screen): hovering the strip's
        // tab shows its panel and drops a held tool (OnPanelEnter), its close button hides it; the
        // panel's sound and music sliders (the menu's, showing the saved volumes), full-screen and
        // cursor switches (reading the save each time the panel is shown), and its buttons that open
        // the exit window and go to the menu.
        private static IngamePopUpMenu BuildPopUpMenu(GameObject gameMenu, GameObject exitWindow, GameObject fade)
        {
            var go = Part(gameMenu, "IngamePopUpMenu", new Vector3(0f, 250f, -20f));
            var menu = go.AddComponent<IngamePopUpMenu>();
            Set(menu, "_exitWindowPrefab", exitWindow);
            Set(menu, "_fadePrefab", fade);
            GameObject panel = Part(go, "panel");
            var tab = Part(gameMenu, "tab", new Vector3(0f, 364f, -10f));
            tab.AddComponent<BoxCollider>().size = new Vector3(160f, 40f, 1f);
            FsmState shown = Listen(tab, "MOUSE ENTER").Fsm.GetState("MOUSE ENTER").Add<ActivateGameObject>(a => a.gameObject = Target(panel))
                .Add<SendMessage>(a => { a.gameObject = Target(go); a.functionName = "OnPanelEnter"; });
            Control(panel, "closeButton", new Vector3(120f, 90f, -10f), new Vector2(30f, 30f))
                .Add<ActivateGameObject>(a => { a.gameObject = Target(panel); a.activate = false; });
            foreach (var slider in new[] { ("soundSlider", 50f, "SetSoundVolume"), ("musicSlider", 10f, "SetMusicVolume") })
            {
                var part = Part(panel, slider.Item1, new Vector3(0f, slider.Item2, -10f));
                part.AddComponent<BoxCollider>().size = new Vector3(200f, 20f, 1f);
                var control = part.AddComponent<UISlider>();
                control.scriptWithMethodToInvoke = menu;
                control.methodToInvoke = slider.Item3;
                Set(menu, slider.Item1 == "soundSlider" ? "_soundLevelSlider" : "_musicLevelSlider", control);
            }
            foreach (var toggle in new[] { ("fullScreen", -60f, "SetFullScreen", (object)true, (object)false), ("cursor", 60f, "SetCursorState", "hardware", "software") })
            {
                PlayMakerFSM fsm = Switch(panel, toggle.Item1, new Vector3(toggle.Item2, -30f, -10f), new Vector2(100f, 30f), toggle.Item1 == "cursor");
                fsm.Fsm.GetState("Check").Add<SendMessage>(a => { a.gameObject = Target(go); a.functionName = toggle.Item3; a.parameter = toggle.Item4; });
                fsm.Fsm.GetState("Uncheck").Add<SendMessage>(a => { a.gameObject = Target(go); a.functionName = toggle.Item3; a.parameter = toggle.Item5; });
                fsm.Fsm.AddGlobalTransition("Shown", fsm.Fsm.StartState);
                shown.Add<SendMessage>(a => { a.gameObject = Target(fsm.gameObject); a.functionName = "SendEvent"; a.parameter = "Shown"; });
            }
            Button(panel, "exitButton", new Vector3(-60f, -80f, -10f), menu, "CreateExitWindow");
            Button(panel, "menuButton", new Vector3(60f, -80f, -10f), menu, "GoToMenu");
            panel.SetActive(false);
            SetLayer(gameMenu, "HUD");
            return menu;
        }

        private static InfoPanel BuildInfoPanel(GameObject hud)
        {
            var infoPanel = Part(hud, "infoPanel").AddComponent<InfoPanel>();
            Set(infoPanel, "_inPos", new Vector3(0f, 340f, 0f));
            Set(infoPanel, "_outPos", new Vector3(0f, 450f, 0f));
            return infoPanel;
        }

        // Right of the panel: the hint button (its first child HintAnimate, whose button holds
        // HintsPassive) and, inactive until a mini-game shows it, the skip button.
        private static void BuildHintButtons(GameObject hud, HUDInstance hudInstance)
        {
            var hintButton = Part(hud, "hintButton", new Vector3(440f, -320f, 0f));
            var hint = Part(hintButton, "hint").AddComponent<HintAnimate>();
            FillSteps(hint.gameObject, out hint.steps, out hint.lightObject, out hint.button);
            var passive = hint.button.AddComponent<HintsPassive>();
            Set(passive, "_hintAnimate", hint);
            Set(passive, "_activeEffectPrefab", BuildHintEffect("HintEffect"));
            Set(passive, "_activeEffect4ToolPrefab", BuildHintEffect("HintEffect4Tool"));

            var skipButton = Part(hud, "skipButton", new Vector3(440f, -320f, 0f));
            var skip = skipButton.AddComponent<SkipAnimate>();
            FillSteps(skipButton, out skip.steps, out skip.lightObject, out skip.button);
            // Clicked once charged, it sends every FSM Global_MGSkip.
            Pressed(skip.button).Add<SendEventToAll>(a => a.sendEvent = "Global_MGSkip");
            skipButton.SetActive(false);

            Set(hudInstance, "hintButton", hintButton);
            Set(hudInstance, "skipButton", skipButton);
        }

        // Six step sprites that fade in, the light behind and the button in front, each clickable.
        private static void FillSteps(GameObject parent, out exSprite[] steps, out GameObject lightObject, out GameObject button)
        {
            steps = new exSprite[6];
            for (int i = 0; i < steps.Length; i++)
                steps[i] = Part(parent, "step" + (i + 1)).AddComponent<exSprite>();
            lightObject = Part(parent, "light");
            lightObject.AddComponent<BoxCollider>().size = new Vector3(90f, 90f, 1f);
            button = Part(parent, "button", new Vector3(0f, 0f, -10f));
            button.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
        }

        // The hint's sparkle: HintParticle circling its child.
        private static GameObject BuildHintEffect(string name)
        {
            GameObject effect = Engine.CreatePrefab("Prefabs/HUD/" + name, name);
            var spark = Part(effect, "spark");
            spark.AddComponent<ParticleEmitter>();
            spark.AddComponent<ParticleRenderer>();
            effect.AddComponent<HintParticle>().child = spark.transform;
            return effect;
        }
    }
}
