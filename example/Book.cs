using UnityEngine;

namespace Example
{
    /// <summary>
    /// The book, diary and tasks (G12) in Hall: an FSM that adds the level's tasks on arrival, a
    /// letter whose click finishes one and records a book page, a map whose click records another,
    /// a drawer whose click a tree answers by adding a task and finishing another, the pencil_diary
    /// tool to take (labelled as the bar's tools) and the diary drawing on the level camera.
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildHall()
        {
            // The diary drawing: LinePainter with its control points, on the level camera.
            GameObject camera = SceneCamera().gameObject;
            camera.SetActive(false);
            var painter = camera.AddComponent<LinePainter>();
            Set(painter, "_controlPoints", new[] { new Vector2(-200f, 0f), new Vector2(100f, 0f) });
            Set(painter, "_hiddenImage", new Mesh());
            Set(painter, "_hiddenImageMaterial", new Material());
            camera.SetActive(true);

            _nodeId = 0;
            var hall = new GameObject("Hall");
            hall.SetActive(false);
            var tasks = Child(hall, "Tasks").AddComponent<PlayMakerFSM>().Fsm;
            tasks.AddState("Arrive").AddTransition("FINISHED", "Idle")
                .Add<Actions.AddTask>(a => a.id = "t1").Add<Actions.AddTask>(a => a.id = "t2");
            tasks.AddState("Idle");
            Control(hall, "Letter", new Vector3(400f, -100f, 0f), new Vector2(80f, 60f))
                .Add<Actions.RemoveTask>(a => a.id = "t2")
                .Add<Actions.AddBookRecord>(a => a.contentName = Actions.BookContents.RecLoc02_1);
            Control(hall, "Map", new Vector3(400f, 50f, 0f), new Vector2(80f, 60f))
                .Add<Actions.AddBookRecord>(a => a.contentName = Actions.BookContents.RecLoc04_1);
            GameObject drawer = LogicSprite(hall, "Drawer", new Vector3(400f, -200f, 0f), 60f);
            GameObject tree = Child(hall, "TaskTree");
            LogicTree<Sequence>(tree, "Sequence", true,
                LogicNode<ClickDetection>(tree, "Click", "_target", drawer),
                LogicNode<AddTask>(tree, "Add", "_idTask", "t3"),
                LogicNode<DeleteTask>(tree, "Delete", "_idTask", "t1"));

            Tool tool = LyingTool(Child(hall, "pencil_diary"), new Vector3(400f, 200f, 0f));
            Set(tool, "_textLabelId", 708);
            Set(tool, "_labelPrefab", Resources.Load("Prefabs/HUD/ToolLabel"));
            hall.SetActive(true);
        }
    }
}
