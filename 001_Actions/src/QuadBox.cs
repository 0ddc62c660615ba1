/*
 * Builds the grid for the box-packing puzzle on Awake. It spawns a width-by-height block of slot
 * objects as children and publishes the grid, its size and the victory flag name through static
 * members. QuadBoxItem reads these statics, so the grid must be awake before any item's Update
 * runs.
 */
using UnityEngine;

public class QuadBox : MonoBehaviour
{
	/// <summary>
	/// Side of one cell in world units. It sets both slot spacing and slot scale, and item
	/// colliders and offsets are sized from it too.
	/// </summary>
	public const float CELL_SIZE = 25;

    /// <summary>
    /// Static copies of the serialized sizes, so only one box's values apply at a time.
    /// </summary>
    public static int WIDTH;
    public static int HEIGHT;

	[SerializeField]
    private GameObject _slotPrefab;
	[SerializeField]
    private int _width = 20;
	[SerializeField]
    private int _height = 10;
    public static string VictoryFlagName;

	[SerializeField]
	private string _victoryFlagName = "quad_box_complete";

	/// <summary>
	/// Indexed [row][column], where row 0 is the top row.
	/// </summary>
	private static QuadBoxSlot[][] _slots = null;

	public static QuadBoxSlot[][] Slots { get { return _slots; } }

	void Awake()
	{
		VictoryFlagName = this._victoryFlagName;
		WIDTH = this._width;
		HEIGHT = this._height;


		_slots = new QuadBoxSlot[HEIGHT][];

        for (int y = 0; y < HEIGHT; y++)
		{
			_slots[y] = new QuadBoxSlot[WIDTH];

			for (int x = 0; x < WIDTH; x++)
			{
                GameObject slot = (GameObject)Instantiate(_slotPrefab);
				slot.name = "[" + y + "][" + x + "]";
                slot.transform.parent = this.transform;
                // Rows go downward: slot [2][3] sits at local (75, -50).
                slot.transform.localPosition = new Vector3(x * CELL_SIZE, -y * CELL_SIZE, 0.0f);
				slot.transform.localScale = new Vector3(CELL_SIZE, CELL_SIZE, 1.0f);
                QuadBoxSlot quadSlot = slot.GetComponent<QuadBoxSlot>();
				quadSlot.X = x;
				quadSlot.Y = y;
				_slots[y][x] = quadSlot;
			}
		}
    }
}
