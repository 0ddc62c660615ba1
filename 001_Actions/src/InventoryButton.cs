/*
 * Collider button that fires onClick on mouse release, but only while it is enabled and no
 * inventory tool is taken.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class InventoryButton : MonoBehaviour
{
	public event Handler onClick;

	private void Awake()
    {

    }

	private void Start()
	{

	}

	private void OnMouseDown()
    {
    }

    private void OnMouseUp()
	{
		if (enabled && Services.HUD.TabInventory.TakenTool == null) onClick.Fire(gameObject, EventArgs.Empty);
	}

	private void OnMouseEnter()
	{
		
	}

    private void OnMouseExit()
    {

    }

	protected void OnEnable()
	{
		
	}

	protected void OnDisable()
	{
		
	}
}
