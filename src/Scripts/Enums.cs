using System;

[Serializable]
public enum GameType
{
    GameTypeVsComp,
    GameTypePassAndPlay,
    GameTypeVsFriend
}

[Serializable]
public enum MatchStates
{
    WINNING,
    LOSING,
    TIED
}

/// PlayState:
/// Defines what state the game is in on the server
///	GameState:
///		Defines what GameState we are in locally ( practice, MP - Host Turn, etc. )
///
///	The Host will always be PlayerOne and the Gust will always be PlayerTwo

[Serializable]
public enum PlayStates
{
    /// <summary>
    /// Values are cast from the integer returned by MultiPlayerManager.getPlayState(), so member
    /// order must stay fixed.
    /// </summary>
    COINFLIP,
    OFFENSE,
    DEFENSE,
    QUIT,
    ENDED
}

[Serializable]
public enum Player
{
    PlayerOne,
    PlayerTwo
}

[Serializable]
public enum PlayerColors
{
    RED,
    BLUE
}
