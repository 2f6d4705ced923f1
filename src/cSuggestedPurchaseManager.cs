/*
 * Picks at most one in-game purchase to suggest after a run, and fires the UnityEvent wired for it
 * when one is found. The single kept instance sorts its option groups by priority in Awake and
 * seeds each group's per-suggestion history. ShowSuggestedPopup then counts the run. Once enough
 * runs have passed since the last shown suggestion, it walks the groups from highest priority down
 * and takes the first group whose rules all pass and which yields an available suggestion. Groups
 * read the shared cumulative run total through GetInstance to space out repeats, so Awake must
 * have run before any group is asked for a suggestion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class cSuggestedPurchaseManager : MonoBehaviour
{
    public bool m_ShowOnFirstRun = false;
    /// <summary>
    /// Minimum number of runs between suggestions, compared with &gt;= in
    /// ShouldShowSuggestedPurchase. Example: with 2 and no first-run preload, the first two calls
    /// give counters of 1 and 2, so the second call is the first to look for a suggestion.
    /// </summary>
    public int m_RunFrequency = 2;
    /// <summary>
    /// Reset only when a suggestion is actually chosen, so runs that find nothing available keep
    /// counting and every later run tries again.
    /// </summary>
    private int m_RunsSinceLastShown = 0;
    /// <summary>
    /// Counts every ShowSuggestedPopup call for the lifetime of this instance. Groups store it as
    /// the run on which a suggestion was last picked.
    /// </summary>
    private int m_CumulativeRunCounter = 0;

    /// <summary>
    /// Result of the latest ShowSuggestedPopup call. It is cleared to NONE at the start of each
    /// call and read back by GetSuggestedPurchaseAsString.
    /// </summary>
    private eSuggestedPurchaseType m_SuggestedPurchase = eSuggestedPurchaseType.NONE;

    [Tooltip("If no suggestion has been found after looking through all the rules then should a purchase be chosen at random")]
    public bool m_PickRandomAsLastResort = true;

    public UnityEvent m_Action_Placeholder;

    public UnityEvent m_Action_SuggestArea;
    public UnityEvent m_Action_SuggestMagnet;
    public UnityEvent m_Action_SuggestJetpack;
    public UnityEvent m_Action_SuggestCloak;
    public UnityEvent m_Action_SuggestSlowmo;
    public UnityEvent m_Action_SuggestGemCloner;
    public UnityEvent m_Action_SuggestDoubleAgent;
    public UnityEvent m_Action_SuggestCharacter;
    public UnityEvent m_Action_SuggestMissionObjective;
    public UnityEvent m_Action_SuggestMultiplierGadget;


    /// <summary>
    /// Sorted ascending by m_Priority in Awake, which is why the search walks it from the end.
    /// </summary>
    public List<cSuggestedPurchaseOptions> m_PurchaseOptions = new List<cSuggestedPurchaseOptions>();


    [Serializable]
    public class cSuggestedPurchaseRules
    {
        public eRuleType m_RuleType;
        public eRuleComparison m_Comparison;
        public int m_Value;
    }

    [Serializable]
    public class cSuggestedPurchaseOptions : IComparable
    {
        [Tooltip("Name doesn't matter, it's just to make things nicer when editing")]
        public string m_OptionName;
        [Tooltip("Priority or rule, higher number = higher priority")]
        public int m_Priority = 1;

        int IComparable.CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            return -1;
        }

        public List<cSuggestedPurchaseRules> m_Rules = new List<cSuggestedPurchaseRules>();

        /// <summary>
        /// Each entry becomes a key in m_PreviousSuggestions, so a type listed twice makes
        /// Dictionary.Add throw in SetupSuggestions.
        /// </summary>
        public List<eSuggestedPurchaseType> m_Suggestions = new List<eSuggestedPurchaseType>();

        //The number of times a suggestion must be shown before it could be shown again
        public int m_AllowSameSuggestionAfterNoRuns = 5;

        //Uses a dictionary, we don't want to use serialised data to keep track of this.
        private Dictionary<eSuggestedPurchaseType, int> m_PreviousSuggestions = new Dictionary<eSuggestedPurchaseType, int>();

        /// <summary>
        /// Resets the history so every listed type counts as never shown (0). Awake calls this for
        /// each group; until it runs, the dictionary is empty and GetRandomPurchaseSuggestion
        /// returns NONE.
        /// </summary>
        public void SetupSuggestions()
        {
            m_PreviousSuggestions.Clear();
            foreach (eSuggestedPurchaseType yType in m_Suggestions)
            {
                m_PreviousSuggestions.Add(yType, 0);
            }
        }

        /// <summary>
        /// Picks uniformly among this group's types that are both off cooldown and currently
        /// purchasable, and records the current run total against the pick. Returns NONE when no
        /// type qualifies.
        /// </summary>
        public eSuggestedPurchaseType GetRandomPurchaseSuggestion()
        {
            int currentRunTotal = cSuggestedPurchaseManager.GetInstance().GetCumulativeRunTotal();

            List<eSuggestedPurchaseType> suggestionOptions = new List<eSuggestedPurchaseType>();
            suggestionOptions.Clear();

            foreach (KeyValuePair<eSuggestedPurchaseType, int> suggestion in m_PreviousSuggestions )
            {
                // A stored 0 means never picked, because the run total is already at least 1 when
                // a pick is recorded. Example: with m_AllowSameSuggestionAfterNoRuns at 5, a type
                // picked on run 3 is eligible again from run 8 (8 - 3 = 5).
                if(currentRunTotal - suggestion.Value >= m_AllowSameSuggestionAfterNoRuns || suggestion.Value == 0)
                {
                    if(IsOptionAvailableForPurchase(suggestion.Key))
                    {
                        suggestionOptions.Add(suggestion.Key);
                    }
                }
            }

            //No options currently available
            if(suggestionOptions.Count == 0)
            {
                return eSuggestedPurchaseType.NONE;
            }

            // Random.Range with int arguments excludes the upper bound, so rnd is always a valid
            // index.
            int rnd = UnityEngine.Random.Range(0, suggestionOptions.Count);
            m_PreviousSuggestions[suggestionOptions[rnd]] = currentRunTotal;

            return suggestionOptions[rnd];
        }

       

        /// <summary>
        /// Refuses owned one-off items (balance above 0), fully upgraded items, a full set of
        /// completed active missions and certain character states. AREAS is always allowed, and
        /// NONE or any unlisted type is refused.
        /// </summary>
        private bool IsOptionAvailableForPurchase(eSuggestedPurchaseType purchaseType)
        {
            switch(purchaseType)
            {
                case eSuggestedPurchaseType.NONE:
                    return false;
                case eSuggestedPurchaseType.GEM_CLONER:
                    if (ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Gem_Cloner") > 0) return false;
                    return true;
                case eSuggestedPurchaseType.MAGNET:
                    if (ElneRex.cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded("Upgrade_Magnet")) return false;
                    return true;
                case eSuggestedPurchaseType.DOUBLE_AGENT:
                    if (ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Double_Agent") > 0) return false;
                    return true;
                case eSuggestedPurchaseType.CLOAK:
                    if (ElneRex.cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded("Upgrade_Cloak")) return false;
                    return true;
                case eSuggestedPurchaseType.AREAS:
                    return true;
                case eSuggestedPurchaseType.AIRDROP:
                    if (ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Boost_AirDrop") > 0) return false;
                    return true;
                case eSuggestedPurchaseType.SLOWMO:
                    if (ElneRex.cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded("Upgrade_Slowmo")) return false;
                    return true;
                case eSuggestedPurchaseType.MULTIPLIER_GADGET:
                    if (ElneRex.cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded("Upgrade_Multiplier_Gadget")) return false;
                    return true;
                case eSuggestedPurchaseType.JETPACK:
                    if (ElneRex.cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded("Upgrade_Jetpack")) return false;
                    return true;
                case eSuggestedPurchaseType.SKIP_OBJECTIVE:
                    if (cMissionManager.GetInstance().GetActiveMissionsComplete() >= cMissionManager.MAX_ACTIVE_MISSIONS) return false;
                    return true;
                case eSuggestedPurchaseType.BUY_CHARACTER:
                    // Refused when the random purchasable character comes back as AgentDash, or
                    // when either of the two named gold characters is equipped.
                    if (cCharacterManager.GetInstance().GetRandomCharacterToBuy() == cCharacterManager.eRunner.AgentDash ||
                        cCharacterManager.GetInstance().IsCharacterEquipped(cCharacterManager.eRunner.AgentDash_Gold) ||
                        cCharacterManager.GetInstance().IsCharacterEquipped(cCharacterManager.eRunner.JoannaGoodtug_gold)) return false;
                    return true;
            }

            return false;
        }

    }

    

    /// <summary>
    /// GEMS_COLLECTED and DISTANCE_RUN read the current game's stats, while the RUNS_SINCE types
    /// read all-time stats. NONE makes a rule pass whatever its comparison.
    /// </summary>
    public enum eRuleType
    {
        NONE = -1,
        GEMS_COLLECTED = 0,
        DISTANCE_RUN,
        RUNS_SINCE_COMPLETED_OBJECTIVE,
        RUNS_SINCE_BOUGHT_CHARACTER,
        RUNS_SINCE_CHANGED_AREA
    }

    /// <summary>
    /// Applied as stat OP m_Value; for example, LESS_THAN passes when the stat is below m_Value.
    /// </summary>
    public enum eRuleComparison
    {
        EQUAL_TO = 0,
        NOT_EQUAL_TO,
        LESS_THAN,
        LESS_THAN_OR_EQUAL_TO,
        GREATER_THAN,
        GREATER_THAN_OR_EQUAL_TO
    }

    public enum eSuggestedPurchaseType
    {
        NONE = -1,
        GEM_CLONER,
        MAGNET,
        DOUBLE_AGENT,
        CLOAK,
        AREAS,
        AIRDROP,
        SLOWMO,
        JETPACK,
        SKIP_OBJECTIVE,
        BUY_CHARACTER,
        MULTIPLIER_GADGET
    }


    static cSuggestedPurchaseManager m_Instance = null;
    /// <summary>
    /// Only the first instance survives scene loads and does the setup. Any later copy destroys its
    /// whole GameObject at once, so its inspector lists are never used.
    /// </summary>
    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);

            if(m_ShowOnFirstRun)
            {
                //So we always get a run after install and the first purchase check is done
                m_RunsSinceLastShown = m_RunFrequency;
            }

            int count = m_PurchaseOptions.Count;

            for (int i = 0; i < count; i++)
            {
                m_PurchaseOptions[i].SetupSuggestions();
            }

            // Ascending order is what lets DetermineSuggestedPurchase search from the last index.
            // List.Sort is not stable, so groups with equal priority may end up in any order.
            m_PurchaseOptions.Sort(delegate (cSuggestedPurchaseOptions i1, cSuggestedPurchaseOptions i2)
            {
                return i1.m_Priority.CompareTo(i2.m_Priority);
            });

            
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public static cSuggestedPurchaseManager GetInstance()
    {
        return m_Instance;
    }


    /// <summary>
    /// Returns the enum name, so it reads "NONE" when the last call made no suggestion.
    /// </summary>
    public string GetSuggestedPurchaseAsString()
    {
        return m_SuggestedPurchase.ToString();
    }

    /// <summary>
    /// Call once per finished run. The run is counted before the search so that both the frequency
    /// check and the cooldowns see this run. A found suggestion restarts the frequency counter and
    /// fires exactly one UnityEvent.
    /// </summary>
    public void ShowSuggestedPopup()
    {
        m_SuggestedPurchase = eSuggestedPurchaseType.NONE;

        IncreaseRunCount();
        DetermineSuggestedPurchase();

        if(m_SuggestedPurchase != eSuggestedPurchaseType.NONE)
        {
            ResetRunCount();

            //Invoke action here
            switch (m_SuggestedPurchase)
            {
                // AIRDROP has no case of its own and lands here, along with any other unlisted
                // type.
                default:
                    m_Action_Placeholder.Invoke();
                    break;
                case eSuggestedPurchaseType.MAGNET:
                    m_Action_SuggestMagnet.Invoke();
                    break;
                case eSuggestedPurchaseType.JETPACK:
                    m_Action_SuggestJetpack.Invoke();
                    break;
                case eSuggestedPurchaseType.CLOAK:
                    m_Action_SuggestCloak.Invoke();
                    break;
                case eSuggestedPurchaseType.SLOWMO:
                    m_Action_SuggestSlowmo.Invoke();
                    break;
                case eSuggestedPurchaseType.MULTIPLIER_GADGET:
                    m_Action_SuggestMultiplierGadget.Invoke();
                    break;
                case eSuggestedPurchaseType.AREAS:
                    m_Action_SuggestArea.Invoke();
                    break;
                case eSuggestedPurchaseType.DOUBLE_AGENT:
                    m_Action_SuggestDoubleAgent.Invoke();
                    break;
                case eSuggestedPurchaseType.GEM_CLONER:
                    m_Action_SuggestGemCloner.Invoke();
                    break;
                case eSuggestedPurchaseType.BUY_CHARACTER:
                    m_Action_SuggestCharacter.Invoke();
                    break;
                case eSuggestedPurchaseType.SKIP_OBJECTIVE:
                    m_Action_SuggestMissionObjective.Invoke();
                    break;
            }
        }
    }

    public int GetCumulativeRunTotal()
    {
        return m_CumulativeRunCounter;
    }

    public void IncreaseRunCount()
    {
        m_RunsSinceLastShown += 1;
        m_CumulativeRunCounter += 1;
    }

    //This should only be called if the purchase popup is shown
    public void ResetRunCount()
    {
        m_RunsSinceLastShown = 0;
    }

    private bool ShouldShowSuggestedPurchase()
    {
        if(m_RunsSinceLastShown >= m_RunFrequency)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Leaves m_SuggestedPurchase at NONE when there are no groups or too few runs have passed.
    /// Otherwise it runs the rule-gated priority search and then, if allowed, the random fallback.
    /// </summary>
    private void DetermineSuggestedPurchase()
    {
        if(m_PurchaseOptions.Count == 0 || !ShouldShowSuggestedPurchase())
        {
            return;
        }

        eSuggestedPurchaseType bestPurchase = eSuggestedPurchaseType.NONE;

        int count = m_PurchaseOptions.Count;

        //List should be sorted in priority order
        for (int i = count - 1; i >= 0; i--)
        {
            bool passesAllRules = true;

            foreach (cSuggestedPurchaseRules rules in m_PurchaseOptions[i].m_Rules)
            {
                bool passesRule = DoesPassRuleSet(rules);
                if(!passesRule)
                {
                    //If a rule is failed there's no point checking others
                    passesAllRules = false;
                    break;
                }
            }

            if(passesAllRules)
            {
                // A group can pass its rules yet yield NONE when all its types are on cooldown or
                // unavailable. The search then moves on to the next lower-priority group.
                bestPurchase = m_PurchaseOptions[i].GetRandomPurchaseSuggestion();

                //Found a suggested purchase so ignore other options
                if (bestPurchase != eSuggestedPurchaseType.NONE)
                {
                    break;
                }
            }
        }

        //We found somthing so set it!
        if(bestPurchase != eSuggestedPurchaseType.NONE)
        {
            m_SuggestedPurchase = bestPurchase;
        }

        //Last option, iterate through all availble in random order until we find somthing we can suggest or give up
        else if(m_PickRandomAsLastResort)
        {
            // The fallback ignores rules. It tries up to ten randomly chosen groups, which may
            // repeat, and stops at the first non-NONE pick, so it can still end with NONE.
            int maxLoops = 10;
            int currentLoop = 0;
            int listCount = m_PurchaseOptions.Count;

            // m_SuggestedPurchase is NONE on entry because ShowSuggestedPopup cleared it before
            // the search.
            while (currentLoop < maxLoops && m_SuggestedPurchase == eSuggestedPurchaseType.NONE)
            {
                int rnd = UnityEngine.Random.Range(0, listCount);

                bestPurchase = m_PurchaseOptions[rnd].GetRandomPurchaseSuggestion();
                if (bestPurchase != eSuggestedPurchaseType.NONE)
                {
                    m_SuggestedPurchase = bestPurchase;
                }
                
                currentLoop++;
            }
        }
    }

    /// <summary>
    /// Reads the stat the rule selects and tests it against m_Value. A NONE rule type returns true
    /// before the comparison is looked at, and an unlisted comparison fails.
    /// </summary>
    private bool DoesPassRuleSet(cSuggestedPurchaseRules rule)
    {
        int value = 0;
        int valueToCompareWith = rule.m_Value;

        switch(rule.m_RuleType)
        {
            case eRuleType.NONE:
                return true;

            case eRuleType.GEMS_COLLECTED:
                // Example: GEMS_COLLECTED with GREATER_THAN_OR_EQUAL_TO and an m_Value of 100
                // passes when this game's gem stat is 100 or more.
                value = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
                break;
            case eRuleType.DISTANCE_RUN:
                value = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
                break;
            case eRuleType.RUNS_SINCE_COMPLETED_OBJECTIVE:
                value = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_MISSION_COMPLETED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
                break;
            case eRuleType.RUNS_SINCE_BOUGHT_CHARACTER:
                value = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_CHARACTER_BOUGHT, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
                break;
            case eRuleType.RUNS_SINCE_CHANGED_AREA:
                value = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_STARTING_AREA_CHANGED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
                break;
        }

        bool passesRule = false;
        switch(rule.m_Comparison)
        {
            case eRuleComparison.EQUAL_TO:
                if(valueToCompareWith == value) passesRule = true;
                break;
            case eRuleComparison.NOT_EQUAL_TO:
                if (valueToCompareWith != value) passesRule = true;
                break;
            case eRuleComparison.LESS_THAN:
                if (value < valueToCompareWith) passesRule = true;
                break;
            case eRuleComparison.LESS_THAN_OR_EQUAL_TO:
                if (value <= valueToCompareWith) passesRule = true;
                break;
            case eRuleComparison.GREATER_THAN:
                if (value > valueToCompareWith) passesRule = true;
                break;
            case eRuleComparison.GREATER_THAN_OR_EQUAL_TO:
                if (value >= valueToCompareWith) passesRule = true;
                break;
        }

        return passesRule;
    }
}
