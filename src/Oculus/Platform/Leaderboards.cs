/*
 * Wraps native leaderboard calls in Request objects. Every method returns null instead of a
 * request when Core is not initialized, so callers must check the result before using it. Paging
 * fetches the NextUrl or PreviousUrl held by an earlier result list.
 */
using Oculus.Platform;
using Oculus.Platform.Models;

namespace Oculus.Platform
{
	public static class Leaderboards
	{
		public static Request WriteEntry(string leaderboardName, long score, byte[] extraData = null, bool forceUpdate = false)
		{
			if (!Core.IsInitialized())
			{
				return null;
			}
			// The byte length of extraData is passed along with it, or 0 when it is null.
			return new Request(CAPI.ovr_Leaderboard_WriteEntry(leaderboardName, score, extraData, (uint)((extraData != null) ? extraData.Length : 0), forceUpdate));
		}

		public static Request<LeaderboardEntryList> GetEntries(string leaderboardName, int limit, LeaderboardFilterType filter, LeaderboardStartAt startAt)
		{
			if (!Core.IsInitialized())
			{
				return null;
			}
			return new Request<LeaderboardEntryList>(CAPI.ovr_Leaderboard_GetEntries(leaderboardName, limit, filter, startAt));
		}

		public static Request<LeaderboardEntryList> GetEntriesAfterRank(string leaderboardName, int limit, ulong afterRank)
		{
			if (!Core.IsInitialized())
			{
				return null;
			}
			return new Request<LeaderboardEntryList>(CAPI.ovr_Leaderboard_GetEntriesAfterRank(leaderboardName, limit, afterRank));
		}

		public static Request<LeaderboardEntryList> GetNextEntries(LeaderboardEntryList list)
		{
			if (!Core.IsInitialized())
			{
				return null;
			}
			// list must be non-null here; only its stored URL is used.
			return new Request<LeaderboardEntryList>(CAPI.ovr_HTTP_GetWithMessageType(list.NextUrl, 1310751961));
		}

		public static Request<LeaderboardEntryList> GetPreviousEntries(LeaderboardEntryList list)
		{
			if (!Core.IsInitialized())
			{
				return null;
			}
			return new Request<LeaderboardEntryList>(CAPI.ovr_HTTP_GetWithMessageType(list.PreviousUrl, 1224858304));
		}
	}
}
