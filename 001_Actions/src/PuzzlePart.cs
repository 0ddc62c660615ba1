/*
 * A draggable puzzle piece that follows the mouse in x and y while held. On release it snaps to a
 * nearby PuzzleSlot or to its own correct position, then tells the parent PuzzleGame to save and
 * re-check. Its local x and y round-trip through an "x;y" string for saving.
 */
using UnityEngine;

public class PuzzlePart : MonoBehaviour
{
    /// <summary>
    /// Set by OnMouseDown and cleared by OnMouseUp. Update drags only while it is true.
    /// </summary>
    private bool mouseDown;

    /// <summary>
    /// Correct local x/y of this piece. Check, and the snap on release, both compare against it.
    /// </summary>
    public Vector2 originalPosition = new Vector2(0f, 0f);
    
    /// <summary>
    /// Snap and solve radius in local units; a distance must be strictly below 50.
    /// </summary>
    private int alignDistance = 50;

    void OnMouseDown()
    {
        mouseDown = true;
    }

    void OnMouseUp()
    {
        mouseDown = false;
        // Drop position captured before any snapping. The home-position test below uses this
        // value, not the slot-snapped one.
        Vector2 position = new Vector2(transform.localPosition.x, transform.localPosition.y);

        PuzzleGame game = transform.parent.GetComponent <PuzzleGame>();
        PuzzleSlot[] slots = game.GetComponentsInChildren <PuzzleSlot> ();
        // Snaps to the first slot in child order that lies within range, then stops looking.
        for (int i = 0; i < slots.Length; i++)
        {
            if (Vector2.Distance(slots[i].transform.localPosition, position) < alignDistance)
            {
                Vector3 local = transform.localPosition;
                local.x = slots[i].transform.localPosition.x;
                local.y = slots[i].transform.localPosition.y;
                transform.localPosition = local;
                break;
            }
        }

        // Applied after the slot snap, so if the drop point is near both a slot and home, home
        // wins.
        if (Vector2.Distance(position, originalPosition) < alignDistance)
        {
            Vector3 local = transform.localPosition;
            local.x = originalPosition.x;
            local.y = originalPosition.y;
            transform.localPosition = local;
        }


        // Saving comes before checking. If the check finishes the puzzle, the last layout is
        // already stored.
        if (game != null)
        {
            game.Store();
            game.CheckState();
        }
    }

    void Update()
    {
        if (mouseDown)
        {
            // Only x and y follow the mouse; the piece keeps its z.
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 target = transform.position;
            target.x = mousePosition.x;
            target.y = mousePosition.y;
            transform.position = target;
        }
    }

    public string Serialize()
    {
        // Uses the current culture's float formatting, and Deserialize parses the same way.
        return transform.localPosition.x.ToString() + ";" + transform.localPosition.y.ToString();
    }

    public void Deserialize(string data)
    {
        string[] split = data.Split(';');
        // Strings that do not split into exactly two parts are ignored. Non-numeric parts make
        // float.Parse throw.
        if (split.Length == 2)
        {
            Vector2 position = new Vector2(float.Parse(split[0]), float.Parse(split[1]));
            Vector3 local = transform.localPosition;
            local.x = position.x;
            local.y = position.y;
            transform.localPosition = local;
        }
    }

    public bool Check()
    {
        Vector2 position = new Vector2(transform.localPosition.x, transform.localPosition.y);
        // Example: at (30, 40) with original (0, 0) the distance is exactly 50, which is not below
        // 50, so the piece fails.
        if (Vector2.Distance(position, originalPosition) < alignDistance)
        {
            return true;
        }
        return false;
    }
}
