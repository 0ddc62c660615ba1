/*
 * Drives the Hall level with simulated clicks, mouse moves and frame steps, then checks results
 * both in the current profile's Hash and in HUD objects. Saved reads a string list from that Hash.
 * Lift filters the children of the task lift that the constructor caches, and Title reads an
 * entry's TitleTask text, so assertions compare ordered titles directly. xUnit builds a new
 * instance for each test, so StartGame and the Hall load run fresh before every one. Stroke and
 * Pages serve the diary and book tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// G12 in Hall: tasks added on arrival reach the profile and the task lift's banners, its lever
    /// raises and lowers the list; the level's letter, map and drawer finish tasks and record book
    /// pages; the open book shows its page, history, page turns, tabs and close button; the diary
    /// drawing with the pencil.
    /// </summary>
    public class BookTests : SceneTest
    {
        /// <summary>
        /// The HUD's task lift, found after Hall loads. Banners and list entries appear as its
        /// children.
        /// </summary>
        private readonly Transform _lift;

        public BookTests()
        {
            StartGame();
            Load("Hall", 1);
            _lift = GameObject.Find("__Services/__HUD/TaskLift").transform;
        }

        private static List<string> Saved(string key)
        {
            // The as cast gives null rather than throwing when the stored value is not a
            // List<string>.
            return Services.SaveLoad.CurrentProfile.Hash[key] as List<string>;
        }

        private Transform[] Lift(string name)
        {
            // Prefix matching also catches names with a suffix after the given start. Results keep
            // the lift's child order, which the tests index into.
            return _lift.Cast<Transform>().Where(t => t.name.StartsWith(name)).ToArray();
        }

        private static string Title(Transform entry)
        {
            // If the entry has no TitleTask child, FindChild returns null and the GetComponent
            // call throws.
            return entry.FindChild("TitleTask").GetComponent<exSpriteFont>().text;
        }

        [Fact]
        public void ArrivalTasksShowAsBannersAndTheLeverRaisesAndLowersTheList()
        {
            // One frame lets the arrival tasks be added before anything is checked.
            Engine.RunFrame();
            Assert.Equal(new[] { "Task one", "Task two" }, Saved("ActiveTasks"));
            // At first only one banner exists; Single fails if the second has already appeared.
            Transform first = Lift("TaskContainer_newTask").Single();
            Assert.Equal("Task one", Title(first));
            // After 52 more frames the first banner's clipping has reached width 350, and the
            // second banner sits at local y 42.
            Engine.RunFrames(52);
            Assert.Equal(350f, first.GetComponent<exClipping>().width, 0.01f);
            Transform second = Lift("TaskContainer_newTask")[1];
            Assert.Equal((new Vector3(0f, 42f, 0f), "Task two"), (second.localPosition, Title(second)));

            // The drawer finishes Task one and adds a third task, so the lists show the move.
            Click(GameObject.Find("Hall/Drawer"));
            Engine.RunFrames(5);
            Assert.Equal(new[] { "Task two", "A task title longer than thirty characters" }, Saved("ActiveTasks"));
            Assert.Equal(new[] { "Task one" }, Saved("DoneTasks"));

            // The lever swaps the banners for TaskList entries at y 3 and 45. The long title is
            // cut to its first 27 characters plus "...", 30 in all.
            Click(_lift.Find("Lever").gameObject);
            Engine.RunFrames(30);
            Assert.Empty(Lift("TaskContainer_newTask"));
            Transform[] list = Lift("TaskList");
            Assert.Equal(new[] { 3f, 45f }, list.Select(t => t.localPosition.y));
            Assert.Equal(new[] { "Task two", "A task title longer than th..." }, list.Select(Title));

            // A second lever click destroys the entries. A destroyed Unity object compares as
            // false, which Assert.False checks, and the lift's FSM returns to Idle.
            Click(_lift.Find("Lever").gameObject);
            Engine.RunFrames(20);
            Assert.All(list, t => Assert.False(t));
            Assert.Equal("Idle", FsmState(_lift));
        }

        [Fact]
        public void LetterAndMapRecordPagesTheBookOpensOnItsPageAndTurns()
        {
            // Diary animation FSM on the HUD; its state shows the letter's effect.
            PlayMakerFSM diary = GameObject.Find("__Services/__HUD/BG/DiaryAnimate").GetComponent<PlayMakerFSM>();
            // The letter finishes Task two, records page RecLoc02_1 and sets its isRecLoc02_1
            // flag. The map then appends RecLoc04_1.
            Click(GameObject.Find("Hall/Letter"));
            Assert.Equal(new[] { "Task two" }, Saved("DoneTasks"));
            Assert.Equal(new[] { "Task one" }, Saved("ActiveTasks"));
            Assert.Equal(new[] { "RecLoc02_1" }, Saved("BookRecords"));
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["isRecLoc02_1"]);
            Assert.Equal("Fire", diary.ActiveStateName);
            Click(GameObject.Find("Hall/Map"));
            Assert.Equal(new[] { "RecLoc02_1", "RecLoc04_1" }, Saved("BookRecords"));

            // Opening takes frames to create OpenBook(Clone), and while it is open the escape key
            // is blocked through the global.
            Click(Services.HUD.Book.gameObject);
            Engine.RunFrames(2);
            GameObject book = GameObject.Find("OpenBook(Clone)");
            Assert.True(Global("00Sys_isESCBlocked").Value);
            Transform page = book.transform.Find("RecLoc02_1(Clone)");
            // The expected text includes its CR LF line endings exactly.
            Assert.Equal("Diary page\r\nof day two\r\n", page.GetComponentInChildren<TextMesh>().text);
            TextMesh[] lines = book.transform.Find("History").GetComponentsInChildren<TextMesh>();
            // History shows Task two, then Task one. Their parents are 23 units apart, at y 200
            // then 177, and both arrows stay hidden.
            Assert.Equal(new[] { "Task two", "Task one" }, lines.Select(t => t.text));
            Assert.Equal(new[] { new Vector3(-325f, 200f, -5f), new Vector3(-325f, 177f, -5f) }, lines.Select(t => t.transform.parent.localPosition));
            Assert.False(book.transform.Find("History/LeftArrow").gameObject.activeSelf);
            Assert.False(book.transform.Find("History/RightArrow").gameObject.activeSelf);

            // Two next-page clicks reach RecLoc04_1 and one previous click returns to RecLoc02_1.
            // Each time the book holds a single page clone.
            Click(book.transform.Find("nextPage").gameObject);
            Click(book.transform.Find("nextPage").gameObject);
            Assert.Equal(new[] { "RecLoc04_1(Clone)" }, Pages(book));
            Click(book.transform.Find("prevPage").gameObject);
            Assert.Equal(new[] { "RecLoc02_1(Clone)" }, Pages(book));

            UIStateToggleBtn diaryTab = book.transform.Find("tabDiary").GetComponent<UIStateToggleBtn>();
            UIStateToggleBtn tasksTab = book.transform.Find("tabTasks").GetComponent<UIStateToggleBtn>();
            // The diary tab starts checked; clicking the tasks tab swaps both states.
            Assert.Equal("Checked", diaryTab.StateName);
            Click(tasksTab.gameObject);
            Assert.Equal(new[] { "Unchecked", "Checked" }, new[] { diaryTab.StateName, tasksTab.StateName });

            // Closing destroys the book and all ContentOptions clones and lifts the escape block.
            Click(book.transform.Find("closeButton").gameObject);
            Assert.False(book);
            Assert.DoesNotContain(Object.FindObjectsOfType(typeof(ContentOptions)).Cast<Component>(), c => c.name.EndsWith("(Clone)"));
            Assert.False(Global("00Sys_isESCBlocked").Value);
        }

        private static IEnumerable<string> Pages(GameObject book)
        {
            // Pages are the ContentOptions components under the book, identified by their clone
            // names.
            return book.GetComponentsInChildren<ContentOptions>().Select(c => c.name);
        }

        // Press at a, hold there a frame (the stroke's first point), then move to b (the second).
        private static void Stroke(Vector2 a, Vector2 b)
        {
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(a));
            Input.SetMouseButton(0, true);
            Engine.RunFrames(2);
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(b));
            Engine.RunFrame();
            // Releasing and running one more frame ends the stroke, so the next stroke starts
            // fresh.
            Input.SetMouseButton(0, false);
            Engine.RunFrame();
        }

        [Fact]
        public void DiaryCompletesWhenThePencilCoversEveryControlPoint()
        {
            // A full stroke from x -230 to 130 without the pencil leaves diary_complete unset.
            Stroke(new Vector2(-230f, 0f), new Vector2(130f, 0f));
            Assert.Null(Services.SaveLoad.CurrentProfile.Hash["diary_complete"]);

            GameObject pencil = GameObject.Find("pencil_diary");
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(pencil.transform.position));
            // Hovering for ten frames brings up the pencil's "Pencil" label.
            Engine.RunFrames(10);
            Assert.Equal("Pencil", pencil.GetComponentInChildren<TextMesh>().text);
            Click(pencil);
            Assert.Equal("pencil_diary", Services.HUD.TabInventory.TakenTool.name);
            // Covering only -230 to -170 leaves the diary incomplete even after 100 frames. Adding
            // 70 to 130 completes it, so the two segments together reach every control point.
            Stroke(new Vector2(-230f, 0f), new Vector2(-170f, 0f));
            Engine.RunFrames(100);
            Assert.Null(Services.SaveLoad.CurrentProfile.Hash["diary_complete"]);
            Stroke(new Vector2(70f, 0f), new Vector2(130f, 0f));
            Assert.Equal(true, Services.SaveLoad.CurrentProfile.Hash["diary_complete"]);
        }
    }
}
