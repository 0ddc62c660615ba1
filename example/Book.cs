using UnityEngine;

namespace Example
{
    /// <summary>
    /// The book, diary and tasks (G12) in Hall: an FSM whose states add and finish tasks and add
    /// book records (a state an event), the pencil_diary tool to take (labelled as the bar's
    /// tools), and what a test adds: the task tree (TaskTree) and the diary drawing (DiaryPainter,
    /// on the level camera).
    /// </summary>
    public static partial class GameHost
    {
        private static void BuildHall()
        {
            SceneCamera();
            // "t9" has no line in unit "tasks".
            var tasks = Listen(new GameObject("Tasks"), "AddT1", "AddT2", "AddT3", "AddT9", "RemoveT2", "Record2", "Record4").Fsm;
            foreach (string id in new[] { "t1", "t2", "t3", "t9" })
                tasks.GetState("Add" + id.ToUpperInvariant()).Add<Actions.AddTask>(a => a.id = id);
            tasks.GetState("RemoveT2").Add<Actions.RemoveTask>(a => a.id = "t2");
            tasks.GetState("Record2").Add<Actions.AddBookRecord>(a => a.contentName = Actions.BookContents.RecLoc02_1);
            tasks.GetState("Record4").Add<Actions.AddBookRecord>(a => a.contentName = Actions.BookContents.RecLoc04_1);

            var pencil = new GameObject("pencil_diary");
            pencil.SetActive(false);
            pencil.transform.position = new Vector3(400f, 200f, 0f);
            pencil.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
            pencil.AddComponent<Rigidbody>();
            var tool = pencil.AddComponent<Tool>();
            Set(tool, "_textLabelId", 708);
            Set(tool, "_labelPrefab", Resources.Load("Prefabs/HUD/ToolLabel"));
            pencil.SetActive(true);
        }

        /// <summary>
        /// The diary drawing on the level camera: LinePainter with these control points (its GL
        /// drawing is slow in the stand-in, so only the diary's tests add it).
        /// </summary>
        public static void DiaryPainter(params Vector2[] controlPoints)
        {
            GameObject camera = UnityEngine.Camera.main.gameObject;
            camera.SetActive(false);
            var painter = camera.AddComponent<LinePainter>();
            Set(painter, "_controlPoints", controlPoints);
            Set(painter, "_hiddenImage", new Mesh());
            Set(painter, "_hiddenImageMaterial", new Material());
            camera.SetActive(true);
        }

        /// <summary>
        /// A root Sequence ticking an AddTask leaf, then a DeleteTask leaf, woken in the level.
        /// </summary>
        public static void TaskTree(string addId, string deleteId)
        {
            var logic = new GameObject("TaskTree");
            logic.SetActive(false);
            var sequence = logic.AddComponent<Sequence>();
            sequence.root = true;
            sequence.id = 1;
            LogicAction add = logic.AddComponent<AddTask>(), delete = logic.AddComponent<DeleteTask>();
            add.id = 2;
            delete.id = 3;
            Set(add, "_idTask", addId);
            Set(delete, "_idTask", deleteId);
            sequence.AddAction(add);
            sequence.AddAction(delete);
            logic.SetActive(true);
        }
    }
}
