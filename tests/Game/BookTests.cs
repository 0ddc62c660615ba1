using System.Collections.Generic;
using System.Linq;
using Example;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G12 in Hall: tasks reach the profile, the task lift's banners and list; book records, the
    /// open book with its pages, task history, tabs and close button; the diary drawing.
    /// </summary>
    public class BookTests : SceneTest
    {
        private readonly PlayMakerFSM _tasks;
        private readonly Transform _lift;

        public BookTests()
        {
            StartGame();
            Load("Hall", 1);
            _tasks = GameObject.Find("Tasks").GetComponent<PlayMakerFSM>();
            _lift = GameObject.Find("__Services/__HUD/TaskLift").transform;
        }

        private static List<string> Saved(string key)
        {
            return Services.SaveLoad.CurrentProfile.Hash[key] as List<string>;
        }

        private Transform[] Lift(string name)
        {
            return _lift.Cast<Transform>().Where(t => t.name.StartsWith(name)).ToArray();
        }

        private static string Title(Transform entry)
        {
            return entry.FindChild("TitleTask").GetComponent<exSpriteFont>().text;
        }

        [Fact]
        public void NewTasksShowAsBannersOneAfterAnother()
        {
            _tasks.SendEvent("AddT1");
            Engine.RunFrame();
            Assert.Equal(new[] { "Task one" }, Saved("ActiveTasks"));
            Transform first = Lift("TaskContainer_newTask").Single();
            Assert.Equal("Task one", Title(first));
            Assert.Same(_lift.gameObject, first.GetComponent<PlayMakerFSM>().FsmVariables.GameObjectVariables[0].Value);

            _tasks.SendEvent("AddT2");
            Engine.RunFrames(25);
            Assert.Equal(175f, first.GetComponent<exClipping>().width, 0.01f);
            Assert.Single(Lift("TaskContainer_newTask"));
            Engine.RunFrames(27);
            Assert.Equal(350f, first.GetComponent<exClipping>().width, 0.01f);
            Transform second = Lift("TaskContainer_newTask")[1];
            Assert.Equal(new Vector3(0f, 42f, 0f), second.localPosition);
            Assert.Equal("Task two", Title(second));

            _tasks.SendEvent("AddT9");
            Engine.RunFrames(60);
            Assert.Equal(2, Saved("ActiveTasks").Count);
            Assert.Equal(2, Lift("TaskContainer_newTask").Length);

            Engine.RunFrames(100);
            Assert.All(Lift("TaskContainer_newTask"), t => Assert.False(t.gameObject.activeSelf));
            _tasks.SendEvent("AddT3");
            Assert.Equal(Vector3.zero, Lift("TaskContainer_newTask")[2].localPosition);
        }

        [Fact]
        public void FinishedTasksLeaveTheBannerQueueAndStayDone()
        {
            _tasks.SendEvent("AddT1");
            _tasks.SendEvent("AddT2");
            _tasks.SendEvent("RemoveT2");
            Engine.RunFrames(60);
            Assert.Equal(new[] { "Task two" }, Saved("DoneTasks"));
            Assert.Equal(new[] { "Task one" }, Saved("ActiveTasks"));
            Assert.Single(Lift("TaskContainer_newTask"));

            _tasks.SendEvent("AddT2");
            GameHost.TaskTree("t3", "");
            Engine.RunFrames(5);
            Assert.Equal(new[] { "Task one", "A task title longer than thirty characters" }, Saved("ActiveTasks"));
            Assert.Equal(new[] { "Task two" }, Saved("DoneTasks"));
            Assert.Equal(ActionState.Complete, GameObject.Find("TaskTree").GetComponent<Sequence>().state);
        }

        [Fact]
        public void ActiveTasksRiseInTurnAndHideFromTheTop()
        {
            foreach (string add in new[] { "AddT1", "AddT2", "AddT3" })
                _tasks.SendEvent(add);
            _lift.SendMessage("ShowActiveTasks");
            Engine.RunFrames(30);
            Assert.Empty(Lift("TaskContainer_newTask"));
            Transform[] list = Lift("TaskList");
            Assert.Equal(new[] { 3f, 45f, 87f }, list.Select(t => t.localPosition.y));
            Assert.Equal(new[] { "Task one", "Task two", "A task title longer than th..." }, list.Select(Title));

            _lift.SendMessage("HideList");
            Assert.Equal(new[] { "Idle", "Idle", "LeverOff" }, list.Select(t => t.GetComponent<PlayMakerFSM>().ActiveStateName));
            Engine.RunFrames(10);
            Assert.Equal(new[] { "Idle", "LeverOff", "LeverOff" }, list.Select(t => t.GetComponent<PlayMakerFSM>().ActiveStateName));
            Assert.Equal(45f, list[2].localPosition.y, 0.01f);
            Assert.Equal("Idle", _lift.GetComponent<PlayMakerFSM>().ActiveStateName);
            Engine.RunFrames(10);
            Assert.All(list, t => Assert.False(t));
            Assert.Equal("Activate", _lift.GetComponent<PlayMakerFSM>().ActiveStateName);
        }

        [Fact]
        public void RecordsFillTheOpenBookWithPagesHistoryAndTabs()
        {
            PlayMakerFSM diary = GameObject.Find("__Services/__HUD/BG/DiaryAnimate").GetComponent<PlayMakerFSM>();
            _tasks.SendEvent("Record2");
            Assert.Equal(new[] { "RecLoc02_1" }, Saved("BookRecords"));
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["_NewRecWasAdded"]);
            Assert.Equal("Fire", diary.ActiveStateName);
            diary.Fsm.Start();
            _tasks.SendEvent("Record2");
            Assert.Equal("Fire", diary.ActiveStateName);
            _tasks.SendEvent("Record4");
            Assert.Equal(new[] { "RecLoc02_1", "RecLoc04_1" }, Saved("BookRecords"));
            foreach (string task in new[] { "AddT1", "AddT2", "RemoveT2" })
                _tasks.SendEvent(task);

            Click(Services.HUD.Book.gameObject);
            GameObject book = GameObject.Find("OpenBook(Clone)");
            Assert.True(Global("00Sys_isESCBlocked").Value);
            FsmVariables variables = book.GetComponent<PlayMakerFSM>().FsmVariables;
            Assert.Equal(new[] { 23, 1 }, variables.IntVariables.Select(v => v.Value));
            book.SendMessage("GetPage", (object)0);
            book.SendMessage("GetNextPage", (object)0);
            book.transform.Find("History").SendMessage("Init");
            Engine.RunFrames(2);
            Assert.Equal("RecLoc04_1(Clone)", variables.GameObjectVariables[1].Value.name);
            GameObject page = variables.GameObjectVariables[0].Value;
            Assert.Equal("RecLoc02_1(Clone)", page.name);
            Assert.Equal("Diary page\r\nof day two\r\n", page.GetComponentInChildren<TextMesh>().text);
            TextMesh[] lines = book.transform.Find("History").GetComponentsInChildren<TextMesh>();
            Assert.Equal(new[] { "Task two", "Task one" }, lines.Select(t => t.text));
            Assert.Equal(new[] { new Vector3(-325f, 200f, -5f), new Vector3(-325f, 177f, -5f) }, lines.Select(t => t.transform.parent.localPosition));
            Assert.False(book.transform.Find("History/RightArrow").gameObject.activeSelf);

            UIStateToggleBtn diaryTab = book.transform.Find("tabDiary").GetComponent<UIStateToggleBtn>();
            UIStateToggleBtn tasksTab = book.transform.Find("tabTasks").GetComponent<UIStateToggleBtn>();
            Assert.Equal("Checked", diaryTab.StateName);
            Assert.False(diaryTab.controlIsEnabled);
            Click(tasksTab.gameObject);
            Assert.Equal(new[] { "Unchecked", "Checked" }, new[] { diaryTab.StateName, tasksTab.StateName });
            Assert.True(diaryTab.controlIsEnabled);
            Click(diaryTab.gameObject);
            Assert.Equal(new[] { "Checked", "Unchecked" }, new[] { diaryTab.StateName, tasksTab.StateName });
            Assert.True(book);

            Click(book.transform.Find("closeButton").gameObject);
            Assert.False(book);
            Assert.False(Global("00Sys_isESCBlocked").Value);
        }

        [Fact]
        public void HistoryArrowsTurnPastFortyLines()
        {
            Services.SaveLoad.CurrentProfile.Hash["DoneTasks"] = Enumerable.Range(1, 45).Select(i => "done " + i).ToList();
            Click(Services.HUD.Book.gameObject);
            Transform history = GameObject.Find("OpenBook(Clone)").transform.Find("History");
            history.SendMessage("Init");
            Engine.RunFrames(2);
            TextMesh[] lines = history.GetComponentsInChildren<TextMesh>();
            Assert.Equal(40, lines.Length);
            Assert.Equal(new Vector3(10f, 200f, -5f), lines[20].transform.parent.localPosition);
            Assert.False(history.Find("LeftArrow").gameObject.activeSelf);

            Click(history.Find("RightArrow").gameObject);
            Engine.RunFrames(15);
            Assert.Equal(Enumerable.Range(41, 5).Select(i => "done " + i), history.GetComponentsInChildren<TextMesh>().Select(t => t.text));
            Click(history.Find("LeftArrow").gameObject);
            Assert.Equal(40, history.GetComponentsInChildren<TextMesh>().Length);
        }

        // Press at a, hold there a frame (the stroke's first point), then move to b (the second).
        private static void Drag(Vector2 a, Vector2 b)
        {
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(a));
            Input.SetMouseButton(0, true);
            Engine.RunFrames(2);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(b));
            Engine.RunFrame();
        }

        private static void Release()
        {
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
        }

        [Fact]
        public void DiaryCompletesWhenThePencilCoversEveryControlPoint()
        {
            GameHost.DiaryPainter(new Vector2(-200f, 0f), new Vector2(100f, 0f));
            Drag(new Vector2(-230f, 0f), new Vector2(130f, 0f));
            Release();
            Assert.Null(Services.SaveLoad.CurrentProfile.Hash["diary_complete"]);

            GameObject pencil = GameObject.Find("pencil_diary");
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(pencil.transform.position));
            Engine.RunFrames(10);
            Assert.Equal("Pencil", pencil.GetComponentInChildren<TextMesh>().text);
            Click(pencil);
            Assert.Equal("pencil_diary", Services.HUD.TabInventory.TakenTool.name);
            Drag(new Vector2(-230f, 0f), new Vector2(-170f, 0f));
            Release();
            Assert.Null(Services.SaveLoad.CurrentProfile.Hash["diary_complete"]);
            Drag(new Vector2(70f, 0f), new Vector2(130f, 0f));
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["diary_complete"]);
        }

        [Fact]
        public void ControlPointOffThePagesIsNotCoveredWithNothingDrawn()
        {
            GameHost.DiaryPainter(new Vector2(-50f, 0f));
            Engine.RunFrames(2);
            Assert.Null(Services.SaveLoad.CurrentProfile.Hash["diary_complete"]);
        }
    }
}
