/*
 * Declares networking enums for server region, connection state, authentication type, matchmaking,
 * serialization options, log level, message targets, variable types and view synchronization.
 */
using System;

public enum CloudServerRegion
{
    EU,
    US,
    Asia,
    Japan
}

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}

/// <summary>
/// This enum is backed by byte with explicit values; None uses byte.MaxValue (255), which keeps it
/// clear of the low custom and provider codes.
/// </summary>
public enum CustomAuthenticationType : byte
{
    Custom = 0,
    Steam = 1,
    Facebook = 2,
    None = byte.MaxValue
}

/// <summary>
/// Declared internal, so only this assembly can use JoinType.
/// </summary>
internal enum JoinType
{
    CreateGame,
    JoinGame,
    JoinRandomGame
}

public enum MatchmakingMode : byte
{
    FillRoom = 0,
    SerialMatching = 1,
    RandomMatching = 2
}

public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}

public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All
}

public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered
}

public enum PlayMakerPhotonVarTypes
{
    Bool,
    Int,
    Float,
    String,
    Vector2,
    Vector3,
    Quaternion,
    Rect,
    Color
}

public enum ViewSynchronization
{
    Off,
    ReliableDeltaCompressed,
    Unreliable
}
