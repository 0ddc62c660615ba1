/*
 * Declares shared game-wide types that have no behavior. They are enums for game mode, action
 * state, volume, fade and label colour, and enums that index integer and boolean globals. There
 * are also the sender-plus-arguments handler delegates used by the action, tool and logic
 * interfaces. Nothing here holds state or runs code, so call order is left to whoever implements
 * and drives the interfaces.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;


using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

/// <summary>
/// NotSigned follows Casual, Advanced and Expert, so it takes ordinal 3.
/// </summary>
public enum GameMode
{
    Casual,
    Advanced,
    Expert,
    NotSigned,
}

/// <summary>
/// Non-generic event signature: the sending GameObject plus untyped EventArgs; IAction.onDone and
/// the IHUD events use this form.
/// </summary>
public delegate void Handler (GameObject sender, EventArgs e);
/// <summary>
/// The generic form restricts the payload to EventArgs subclasses, so subscribers get a typed
/// argument without casting.
/// </summary>
public delegate void Handler<T> (GameObject sender, T e) where T : EventArgs;

/// <summary>
/// Serializable lets Unity store ActionState in serialized fields by ordinal, starting with Success
/// at 0, so reordering members changes what stored values mean.
/// </summary>
[Serializable]
public enum ActionState
{
    Success,
    Complete,
    Running,
    Failure,
    Inactive
}

/// <summary>
/// A logic action reports progress through state and is advanced by iterating the enumerator that
/// Tick returns, which suits running it as a Unity coroutine.
/// </summary>
public interface ILogicAction
{
    ActionState state { get; }

    IEnumerator Tick ();
}

public interface IAction
{
    event Handler onDone;
}

public interface ITool
{
    void Release ();

    string name { get; set; }
}

namespace Actions
{
    public enum VolumeTypes
    {
        Sound,
        Music
    }

    /// <summary>
    /// Ordinals run from 0 in declaration order, so _JournalCurrentPageNumber is 0 and
    /// hammerUseCount is 6; inserting or reordering members shifts any value keyed by ordinal.
    /// </summary>
    public enum GlobalInt
    {
        _JournalCurrentPageNumber,
        hintStatus,
        clipNo,
        blackCrystallCount,
        daggerUseCount,
        spearUseCount,
        hammerUseCount,
    }

    /// <summary>
    /// The same ordinal rule applies here: _NewRecWasAdded is 0, and only appending keeps existing
    /// ordinals stable.
    /// </summary>
    public enum GlobalBool
    {
        _NewRecWasAdded,
        isTutorial,
        isGameOver,
        isMapTaken,
        isCaneTaken,
        isProjectorOn,
        isClothOn,
        L01_isFilmOn,
        L01_isBobinOn,
        L01_isLensOn,
        L01_isHooksTake,
        L01_isKnifeTake,
        L01_isKnifeUsed,
        isDataCorrupt,
        L02_isKeyTaken,
        L02_isLetterRead,
        L04_isCuTableDone,
        L02_isVideo,
        L01_isCuTableDone,
        L05_isCuCarDone,
        L05_isCarUp,
        L05_isBrickOn,
        L06_isRailCarMoved,
        L05_isRCMoved2Funicular,
        L07_isMgPanelDone,
        L09_isGeneratorOff,
        L11_isMGIdolDone,
        l04_isCrowbarUsed,
        l04_isSledgehammerUsed,
        L11_isMoviePlayed,
        L09_isMoviePlayed,
        L05_isMoviePlayed,
        L06_isMoviePlayed,
        L12_isMoviePlayed,
        L13_isMoviePlayed,
        L13_isMgPotionDone,
        L14_isMgSymbolsDone,
        L16_isMgDone,
        L16_isSymbolSet,
        L16_isIgnotTaken,
        L16_isCrystalTaken,
        L18_isMgOriginLeverOn,
        L19_isMgIdolDone,
        L21_isMgJarDone,
        L21_isWheelRotate,
        L22_isMgCupsDone,
        L22_isCuCaveDone,
        L24_isPlateOpen,
        L24_isHeart,
        L24_isDone,
        L26_isTakenBlack,
        L26_isKey,
        L23_isCupSeen,
        L07_isVideo,
        L27_isBraceletTaken,
        L27_isFormTaken,
        L27_isBowlTaken,
        L27_isRopeTaken,
        L27_isChestOpen,
        L27_isFireBurn,
        L27_isStoneCupOnFire,
        L27_isStoneCupWith,
        L27_isFormFull,
        L27_isFormEmpty,
        L27_isFormPlaced,
        L28_isRopeOn,
        L27_isLiftUp,
        L28_isLightUp,
        L31_isHeadOpen,
        L32_isStaffTaken,
        L31_isCryptex1,
        L31_isCryptex2,
        L31_isCryptex3,
        L31_isCryptex4,
        L31_isCryptex5,
        L31_isCryptex6,
        L32_isBalloonDone,
        L05_isHandleOn,
        L05_isDoorOpen,
        L05_isLockpickTaken,
        L26_isHeadOn,
        L26_isLegOn,
        L26_isHandLOn,
        L26_isHandROn,
        L26_isGiving,
        L26_isLegTaken,
        L26_isHandTaken,
        L31_isCryptexDone,
        L01_isSafeCodeKnown,
        L11_isEyeSet,
        /// <summary>
        /// These 23 members carry the same suffixes as BookContents, in the same order; here
        /// isRecLoc01_1 has ordinal 90 and isRecLoc32_2 has 112, while BookContents runs 1 to 23,
        /// so any numeric mapping between them subtracts 89.
        /// </summary>
        isRecLoc01_1,
        isRecLoc01_2,
        isRecLoc02_1,
        isRecLoc03_1,
        isRecLoc04_1,
        isRecLoc04_2,
        isRecLoc08_1,
        isRecLoc10_1,
        isRecLoc12_1,
        isRecLoc13_1,
        isRecLoc13_2,
        isRecLoc17_1,
        isRecLoc18_1,
        isRecLoc20_1,
        isRecLoc20_2,
        isRecLoc22_1,
        isRecLoc22_2,
        isRecLoc23_1,
        isRecLoc24_1,
        isRecLoc26_1,
        isRecLoc27_1,
        isRecLoc32_1,
        isRecLoc32_2,
        L13_isBottleTaked,
        L04_isCode,
        L32_isPiston,
        L32_isCrystals,
        L32_isMgTombDone,
        L14_isMgActive,
        L28_isHammerUse,
        L15_isSpearUse,
        L17_isSpearUse,
        L21_isSpearUse,
        L11_isDaggerUse,
        L14_isDaggerUse,
        L12_isDaggerUse,
        L12_isDaggerUse2,
        /// <summary>
        /// This is the last member, at ordinal 127; new flags go after it so earlier ordinals stay
        /// unchanged.
        /// </summary>
        L16_isBronzeTaken
    }

    /// <summary>
    /// The ex2d_ prefix is part of each name; the enum only tells a sprite target from a font
    /// target.
    /// </summary>
    public enum FadeTypes
    {
        ex2d_Sprite,
        ex2d_Font
    }

    public enum HiddenLabelColor
    {
        Enabled,
        Disabled,
        Hidden,
        Custom
    }
}
