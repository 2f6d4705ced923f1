/*
 * Chooses how cloud-sync conflicts are resolved, based on a strategy picked in the inspector.
 * RegisterConflictStrategy must be called to install a resolver; until then SoomlaSync keeps its
 * own resolver. Each resolver is a delegate that receives the remote state, the local state and
 * their difference, and returns the state to keep. The Facebook-gated strategy compares plays of
 * one level first, then two currency balances in turn, and keeps whichever state is further ahead.
 */
using Soomla.Profile;
using Soomla.Sync;
using UnityEngine;

[RequireComponent(typeof(ElneRex.cFatStoreManager))]
public class StoreEventHandler_ConflictResolver : MonoBehaviour
{
    /// <summary>
    /// Strategies are selected per component in the inspector. SOOMLA_DEFAULT and any unknown value
    /// leave the current resolver untouched.
    /// </summary>
    public enum eConflictStrategy
    {
        SOOMLA_DEFAULT,
        NO_SYNCING,
        SYNC_ONLY_WHEN_CONNECTED_TO_FB,
        CUSTOM,
    }

    public eConflictStrategy m_ConflictStrategy;

    /// <summary>
    /// Installs the resolver for m_ConflictStrategy by assigning
    /// SoomlaSync.CurrentStateConflictResolver, replacing any resolver set earlier.
    /// </summary>
    public void RegisterConflictStrategy()
    {
        switch (m_ConflictStrategy)
        {
            // Out-of-range enum values fall through to the SOOMLA_DEFAULT case, so no resolver is
            // assigned.
            default:
            case eConflictStrategy.SOOMLA_DEFAULT:
                break;
            case eConflictStrategy.NO_SYNCING:
                NoSyncing();
                break;
            case eConflictStrategy.SYNC_ONLY_WHEN_CONNECTED_TO_FB:
                SyncOnlyWhenConnectedToFB();
                break;
            case eConflictStrategy.CUSTOM:
                CustomStrategy();
                break;
        }
    }

    void NoSyncing()
    {
        // totally ignores cloud and only respects local state
        SoomlaSync.CurrentStateConflictResolver =
            new SoomlaSync.StateConflictResolver((remoteState, currentState, stateDiff) =>
            {
                return currentState;
            });
    }
    /// <summary>
    /// When Facebook is not logged in, the local state always wins. Otherwise plays of "mainLevel"
    /// are compared first, then microfilm balances, then gem balances. A later key is checked only
    /// when the earlier ones are equal.
    /// </summary>
    void SyncOnlyWhenConnectedToFB()
    {
        SoomlaSync.CurrentStateConflictResolver =
            new SoomlaSync.StateConflictResolver((remoteState, currentState, stateDiff) =>
            {
                // check facebook connection
                if(!SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
                {
                    return currentState;
                }

                int remote_times_played = getTimesPlayed(remoteState, "mainLevel");
                int current_times_played = getTimesPlayed(currentState, "mainLevel");

                // For example, with 5 plays on both sides, 10 local microfilms and 20 remote ones,
                // the remote state wins. With equal plays and equal microfilms but gems of 3 local
                // and 7 remote, the remote state also wins.
                if(current_times_played == remote_times_played)
                {
                    int remote_films_balance = getBalance(remoteState, "currency_microfilms");
                    int current_films_balance = getBalance(currentState, "currency_microfilms");

                    if(current_films_balance == remote_films_balance)
                    {
                        int remote_gems_balance = getBalance(remoteState, "currency_gems");
                        int current_gems_balance = getBalance(currentState, "currency_gems");
                        if(current_gems_balance < remote_gems_balance)
                        {
                            return remoteState;
                        }
                    }
                    else if (current_films_balance < remote_films_balance)
                    {
                        return remoteState;
                    }
                }
                else if(current_times_played < remote_times_played)
                {
                    return remoteState;
                }

                // Reached whenever the local state is ahead or every compared value ties, so ties
                // keep the local state.
                return currentState;
            });
    }
    void CustomStrategy()
    {

    }

    /// <summary>
    /// Walks progression, then levels, then the given level, then "played". Each step is checked
    /// before descending, and any missing or non-number step yields 0. A state with no record
    /// therefore compares as zero plays. The numeric value is truncated to int by the cast.
    /// </summary>
    int getTimesPlayed(JSONObject state, string levelID)
    {
        JSONObject progression = null;
        JSONObject levels = null;
        JSONObject level = null;
        JSONObject played = null;

        progression = state["progression"];
        if (progression != null)
        {
            levels = progression["levels"];
        }
        if (levels != null && levels.HasField(levelID))
        {
            level = levels[levelID];
        }
        if(level != null)
        {
            played = level["played"];
        }
        if(played != null && played.IsNumber)
        {
            return (int)played.n;
        }
        return 0;
    }

    /// <summary>
    /// Reads balances, then the named currency, then "balance" in the same guarded way. Any gap in
    /// the path returns 0, so a missing currency counts as an empty balance.
    /// </summary>
    int getBalance(JSONObject state, string currency_name)
    {
        JSONObject balances = null;
        JSONObject balance = null;
        JSONObject value = null;

        balances = state["balances"];
        if(balances != null)
        {
            balance = balances[currency_name];
        }
        if(balance != null)
        {
            value = balance["balance"];
        }
        if(value != null && value.IsNumber)
        {
            return (int)value.n;
        }
        return 0;
    }
}
