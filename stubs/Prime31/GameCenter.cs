// Stand-in for the Prime31 Game Center plugin: the types the game names. Game Center is a
// sign-in service and is not rebuilt; these only let the scripts that name them run.
using System;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object o) { Console.Error.WriteLine(o); }
	}
}

public enum GKTurnBasedMatchStatus { Unknown, Open, Ended, Matching }
public enum GKTurnBasedParticipantStatus { Unknown, Invited, Declined, Matching, Active, Done }

public class GKTurnBasedMatch
{
	public string matchId;
	public GKTurnBasedMatchStatus status;
}

public class GKTurnBasedParticipant
{
	public string playerId;
	public GKTurnBasedParticipantStatus status;
}

public class GameCenterPlayer { }
public class GameCenterAchievement { }
