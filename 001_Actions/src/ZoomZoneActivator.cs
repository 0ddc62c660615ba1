using UnityEngine;
using System.Collections;


/// <summary>
/// Директор, для класа ZoomZone
/// </summary>
[AddComponentMenu("GameLogic/ZoomZoneActivator")]
[RequireComponent(typeof(BoxCollider))]
public class ZoomZoneActivator : MonoBehaviour
{
	
	protected IHUD _hud;
	[SerializeField] private ZoomZone _zoomZone;
	protected CursorIcon _cursorIcon = CursorIcon.Active;
	
	public CursorIcon cursorIcon {
		get { return _cursorIcon; }
		set { _cursorIcon = value;}
	}
	
	protected void Start ()
	{
		_hud = Services.HUD;
	}

	/// <summary>
	/// Opens the linked zoom zone when this collider is clicked, but only if the zone is not
	/// already active.
	/// </summary>
	protected IEnumerator OnMouseDown() {
	    if (enabled && !_zoomZone.gameObject.active)
	    {
            // One frame is skipped so scripts on the clicked objects finish before the zone is
            // activated.
            yield return new WaitForEndOfFrame();// костыль - пропускаем кадр для отработки скриптов у запечки объектов
	        _zoomZone.gameObject.SetActiveRecursively(true);
	    }
	}
	/// <summary>
	/// Shows this activator's cursor icon only while the player holds no tool.
	/// </summary>
	protected void OnMouseOver()
	{
		//отображаем иконку когда нет взятого инструмента
		if(enabled && _hud.TabInventory.TakenTool == null){
			Services.Cursor.Icon = cursorIcon;
		}
	}

	protected void OnMouseExit()
	{
		if (!enabled) return;
		Services.Cursor.Icon = CursorIcon.Arrow;
	}
}
