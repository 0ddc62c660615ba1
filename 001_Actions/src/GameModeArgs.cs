/*
 * Event data that carries one chosen GameMode to onOk listeners.
 */
using UnityEngine;
using System;

public class GameModeArgs : EventArgs 
{
	public GameMode gameMode;
	
	public GameModeArgs(GameMode gm)
	{ 
		gameMode = gm;
	}
}
