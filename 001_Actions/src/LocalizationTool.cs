/*
 * Declares cursor icon, cursor state and cursor type enums alongside ILocalizator. ILocalizator is
 * a service that looks strings up by id, by StringID or within a named unit, and returns a whole
 * unit as an array.
 */
using UnityEngine;
using System;

public enum CursorIcon
{
    Arrow,
    Active,
    Gears,
    Hand,
    Transition,
    BackTransition,
    Transition_Left,
    Transition_LeftUp,
    Transition_Right,
    Transition_RightUp,
    ArrowActive,
    NoCursor,
    Aim
}

public enum CursorState
{
    Software,
    Hardware
}

public enum CursorType
{
    Default,	
    Dialog,
    Look,
    Move,
    Puzzle,
    Take,
    System,
    MoveUp,
    MoveLeft,
    MoveRight,
    MoveLeftUp,
    MoveRightUp
}

public interface ILocalizator : IService
{
    string GetString (string stringID);
    string GetString (StringID stringID);
    string GetString (string unitID, string stringID);
    string[] GetUnit (String unitID);
}
