// Stands in for Soomla Sync (Soomla.Sync): no server, so no state is ever synced; the resolver is only kept.
namespace Soomla.Sync
{
	public static class SoomlaSync
	{
		public delegate JSONObject StateConflictResolver(JSONObject remoteState, JSONObject currentState, JSONObject stateDiff);

		/// <summary>Kept for a sync; with no server no sync runs, so it is never called.</summary>
		public static StateConflictResolver CurrentStateConflictResolver;
	}
}
