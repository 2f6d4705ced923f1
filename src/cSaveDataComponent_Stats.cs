/*
 * Holds integer stats in a grid of periods by stat indices, reached through a persistent singleton
 * that wraps the serializable cSaveDataStats. Public methods cast the enum values to indices and
 * do nothing, or return 0 or false, while no save data exists. Some methods also update a fixed
 * period slot at index 2 when the current-game period is written. Upload sends all-time values,
 * and download raises local all-time values to any higher server values.
 */
using UnityEngine;

public class cSaveDataComponent_Stats : cSaveDataComponent
{
    private static cSaveDataComponent_Stats m_sInstance = null;

    /// <summary>
    /// Only indices below this count are readable or writable, even though the grid reserves more
    /// columns.
    /// </summary>
    private const int m_NumTrackedStats = 164;

    /// <summary>
    /// The first instance creates fresh zeroed data and survives scene loads; later instances
    /// destroy themselves at once.
    /// </summary>
    void Awake()
    {
        if( m_sInstance == null )
        {
            DontDestroyOnLoad(gameObject);
            m_sInstance = this;
            m_SaveData = new cSaveDataStats();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public static cSaveDataComponent_Stats GetInstance()
    {
        return m_sInstance;
    }
    
    /// <summary>
    /// Replaces the data with the loaded object. An object of any other type throws
    /// InvalidCastException.
    /// </summary>
    public override void ObjectToSaveData(System.Object obj)
    {
        m_SaveData = (cSaveDataStats)obj;
    }

    public void ResetAll()
    {
        if(m_SaveData != null)
            ((cSaveDataStats)m_SaveData).ResetAll();
    }

    public void ResetToDefault(cStatsEnum.eStatPeriod period)
    {
        if(m_SaveData != null)
            ((cSaveDataStats)m_SaveData).ResetToDefault((int)period);
    }

    public void SetStat(cStatsEnum.eIntStats intStat, cStatsEnum.eStatPeriod period, int amount)
    {
        if(m_SaveData != null)
            ((cSaveDataStats)m_SaveData).SetIntStat((int)intStat, (int)period, amount);
    }

    public void SetStatAllPeriods(cStatsEnum.eIntStats intStat, int amount)
    {
        if(m_SaveData != null)
            ((cSaveDataStats)m_SaveData).SetIntStatAllPeriods((int)intStat, amount);
    }

    /// <summary>
    /// When the period is the current game, the same amount is also added to period slot 2. For
    /// example, a call with an amount of 3 raises both slots by 3.
    /// </summary>
    public void IncrementStat(cStatsEnum.eIntStats intStat, cStatsEnum.eStatPeriod period = cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, int amount = 1)
    {
        if(m_SaveData != null)
        {
            ((cSaveDataStats)m_SaveData).IncrementStat((int)intStat, (int)period, amount);

            if (period == cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME)
            {
                ((cSaveDataStats)m_SaveData).IncrementStat((int)intStat, 2, amount);
            }
        }
    }

	public void IncrementStatAllPeriods(cStatsEnum.eIntStats intStat, int amount = 1)
    {
        if(m_SaveData != null)
            ((cSaveDataStats)m_SaveData).IncrementStatAllPeriods((int)intStat, amount);
    }

    /// <summary>
    /// Like IncrementStat, a current-game write is also applied to period slot 2, but only the
    /// result for the requested period is returned.
    /// </summary>
    public bool HighScoreStat(cStatsEnum.eIntStats intStat, cStatsEnum.eStatPeriod period, int amount)
    {
        if(m_SaveData != null)
        {
            if (period == cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME)
            {
                ((cSaveDataStats)m_SaveData).SetMaxScore((int)intStat, 2, amount, true);
            }

            return ((cSaveDataStats)m_SaveData).SetMaxScore((int)intStat, (int)period, amount, true);
        }

        return false;
    }

    public bool LowScoreStat(cStatsEnum.eIntStats intStat, cStatsEnum.eStatPeriod period, int amount)
    {
        if (m_SaveData != null)
        {
            if (period == cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME)
            {
                ((cSaveDataStats)m_SaveData).SetMaxScore((int)intStat, 2, amount, false);
            }

            return ((cSaveDataStats)m_SaveData).SetMaxScore((int)intStat, (int)period, amount, false);
        }

        return false;
    }

    /// <summary>
    /// Tries the value against every period and returns true if any period was raised.
    /// </summary>
    public bool HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats intStat, int amount)
    {
        if(m_SaveData != null)
            return ((cSaveDataStats)m_SaveData).SetMaxScoreCheckAllPeriods((int)intStat, amount, true);

        return false;
    }

	public bool LowScoreStatCheckAllPeriods(cStatsEnum.eIntStats intStat, int amount)
    {
        if(m_SaveData != null)
            return ((cSaveDataStats)m_SaveData).SetMaxScoreCheckAllPeriods((int)intStat, amount, false);

        return false;
    }

    public int GetIntStat(cStatsEnum.eIntStats intStat, cStatsEnum.eStatPeriod period)
    {
        if(m_SaveData != null)
            return ((cSaveDataStats)m_SaveData).GetIntStat((int)intStat, (int)period);
        
        return 0;
    }

    #region Graph Buckets
    /// <summary>
    /// Reads period 0 of total time played and finds the first bound it is below. For example, 45
    /// falls below 60 at index 2, giving "30-60 seconds". Values of 259200 or more run past all 23
    /// bounds to index 23, giving the 24th label, "3+ days".
    /// </summary>
    public string GetTimePlayedCategory()
    {
        int time_played = ((cSaveDataStats)m_SaveData).GetIntStat((int)cStatsEnum.eIntStats.INTSTAT_TOTAL_TIME_PLAYED, 0);

        int[] buckets = new int[] {15, 30, 60, 120, 180, 240, 300, 600, 900, 1200, 1800, 2700, 3600, 7200, 14400, 21600, 
            28800, 36000, 54000, 72000, 86400, 172800, 259200};

        string[] bucket_strings = new string[] {"< 15 seconds", "15-30 seconds", "30-60 seconds", "1-2 mins", "2-3 mins", "3-4 mins", "4-5 mins", "5-10 mins", "10-15 mins", "15-20 mins", 
            "20-30 mins", "30-45 mins", "45-60 mins", "1-2 hours", "2-4 hours", "4-6 hours", "6-8 hours", "8-10 hours", 
            "10-15 hours", "15-20 hours", "20-24 hours", "1-2 days", "2-3 days", "3+ days"};

        int index;
        for(index = 0; index < buckets.Length; index++)
        {
            if(time_played < buckets[index])
            {
                break;
            }
        }

        return bucket_strings[index];
    }

    /// <summary>
    /// Reads stat 9 in period 1. For example, 1200 stops at index 4 and gives "1000m - 1500m". 50
    /// gives "&lt; 100m", and 100000 or more gives "100000m +".
    /// </summary>
    public string GetDistanceRunCategory()
    {
        int dist_run = ((cSaveDataStats)m_SaveData).GetIntStat(9, 1);

        int[] buckets = new int[] {100, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 5000, 6000, 8000, 10000, 15000, 
            20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000};
        
        int index;
        for (index = 0; index < buckets.Length; index++)
        {
            if (dist_run < buckets[index])
            {
                break;
            }
        }

        string result = string.Empty;
        if (index == 0)
        {
            result = "< " + buckets[index].ToString() + "m";
        }
        else if (index == buckets.Length)
        {
            result = buckets[index - 1].ToString() + "m +";
        }
        else
        {
            result = buckets[index - 1].ToString() + "m - " + buckets[index].ToString() + "m";
        }

        return result;
    }
    #endregion

    /// <summary>
    /// Builds a list with one all-time value per stat. The list index equals the stat's integer
    /// value, starting from INTSTAT_TOTAL_TIME_PLAYED and stopping below m_NumTrackedStats.
    /// Dictionary.Add throws if the key is already present.
    /// </summary>
    protected override void ProcessDBSyncForUpload(System.Collections.Generic.Dictionary<string, object> dict)
    {
        var stats_to_save = new System.Collections.Generic.List<int>();
        stats_to_save.Capacity = m_NumTrackedStats;
        for (cStatsEnum.eIntStats stat = cStatsEnum.eIntStats.INTSTAT_TOTAL_TIME_PLAYED; (int)stat < m_NumTrackedStats; ++stat)
            stats_to_save.Add(GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));

        dict.Add(m_DBSyncKey, stats_to_save);
    }
    /// <summary>
    /// Merges by keeping the larger value. For example, a local 10 and a server 12 become 12, while
    /// a server 8 leaves 10. Local values are never lowered. The loop is bounded by the list count,
    /// and Convert.ToInt32 accepts any boxed numeric type.
    /// </summary>
    protected override void ProcessDBSyncForDownload(System.Collections.Generic.Dictionary<string, object> dict)
    {
        if (dict != null && dict.ContainsKey(m_DBSyncKey))
        {
            var stats_to_load = (System.Collections.Generic.List<object>)dict[m_DBSyncKey];
            if (stats_to_load != null)
            {
                var count = stats_to_load.Count;
                for (cStatsEnum.eIntStats stat = cStatsEnum.eIntStats.INTSTAT_TOTAL_TIME_PLAYED; (int)stat < count; ++stat)
                {
                    var current     = GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
                    var from_server = System.Convert.ToInt32(stats_to_load[(int)stat]);
                    if (from_server > current)
                        SetStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, from_server);
                }
            }
        }
    }

    #region SAVE_DATA
    /// <summary>
    /// Stores a grid of 3 periods by 255 stats. Every accessor limits stat indices to
    /// m_NumTrackedStats.
    /// </summary>
    [System.Serializable]
    public class cSaveDataStats : cSaveDataComponent.cSaveData
    {
        private const int m_NumStats = 255;
        private const int m_NumPeriods = 3;

        [SerializeField]
        private int[,] m_Statsq = new int[m_NumPeriods, m_NumStats];

        /// <summary>
        /// Starts every cell at zero.
        /// </summary>
        public cSaveDataStats() : base()
        {
            ResetAll();
        }

        public void ResetAll()
        {
            for(int index1 = 0; index1 < m_NumPeriods; index1++)
            {
                ResetToDefault(index1);
            }
        }
        
        /// <summary>
        /// The period is not range-checked, so an invalid period throws IndexOutOfRangeException.
        /// </summary>
        public void ResetToDefault(int period)
        {
            for(int index1 = 0; index1 < m_NumStats; index1++)
            {
                m_Statsq[period, index1] = 0;
            }
        }

        /// <summary>
        /// Out-of-range stat indices are ignored silently; the period itself is not checked.
        /// </summary>
        public void SetIntStat(int intStat, int period, int statValue)
        {
            if(intStat >= 0 && intStat < m_NumTrackedStats)
            {
                m_Statsq[period, intStat] = statValue;
            }
        }

        public void SetIntStatAllPeriods(int intStat, int statValue)
        {
            if(intStat >= 0 && intStat < m_NumTrackedStats)
            {
                for(int index1 = 0; index1 < m_NumPeriods; index1++)
                {
                    m_Statsq[index1, intStat] = statValue;
                }
            }
        }

        public void SetIntStatFromPreviousSaveData(int intStat, int statValue)
        {
            if (intStat >= 0 && intStat < m_NumTrackedStats)
            {
                SetIntStatAllPeriods(intStat, statValue);
            }
        }

        /// <summary>
        /// For a stat outside the tracked range, GetIntStat reads 0 and SetIntStat discards the
        /// write, so the call has no effect.
        /// </summary>
        public void IncrementStat(int intStat, int period, int amount)
        {
            int temp_amount = GetIntStat(intStat, period);
            temp_amount += amount;
            SetIntStat(intStat, period, temp_amount);
        }

        public void IncrementStatAllPeriods(int intStat, int amount)
        {
            for(int index1 = 0; index1 < m_NumPeriods; index1++)
            {
                IncrementStat(intStat, index1, amount);
            }
        }

        // return true if highscore was set or low score was set
        public bool SetMaxScore(int intStat, int period, int amount, bool high)
        {
            int temp_max = GetIntStat(intStat, period);

            if ((high && amount > temp_max)
                || (!high && amount < temp_max))
            {
                SetIntStat(intStat, period, amount);
                return true;
            }
            return false;
        }

        // return true if score was set in any period
        public bool SetMaxScoreCheckAllPeriods(int intStat, int amount, bool high)
        {
            bool ret = false;
            for(int index1 = 0; index1 < m_NumPeriods; index1++)
            {
                //if last method returned true or new method returned true..
                if (ret = SetMaxScore(intStat, index1, amount, high) || ret)
                    ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Returns 0 for any out-of-range period or stat instead of throwing.
        /// </summary>
        public int GetIntStat(int intStat, int period)
        {
            if(m_Statsq != null && period >= 0 && period < m_NumPeriods && intStat >= 0 && intStat < m_NumTrackedStats)
                return m_Statsq[period, intStat];
            
            return 0;
        }
    }
    #endregion
}
