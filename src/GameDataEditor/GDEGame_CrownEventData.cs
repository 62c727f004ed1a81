/*
 * Holds one saveable crown-event record that is addressed by a string item key. Each value lives
 * in a private field that is mirrored in GDEDataManager. Property setters write through to the
 * manager only when a value changes. LoadFromDict and LoadFromSavedData fill the fields from a
 * schema dictionary and then from saved data, and the Reset methods restore the manager's defaults
 * and read them back. SaveToDict turns the current values into a schema-tagged dictionary, and the
 * clone methods copy every value into a new item under a fresh GUID key. Every manager call is
 * addressed by _key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

// IMPORTANT:
// If you make any custom changes, save this file under a new name!

namespace GameDataEditor
{
    #region Gameplay_Balance_Saveable_Objects
    
    public class GDEGame_CrownEventData : IGDEData 
    {
        public GDEGame_CrownEventData(string key)
            : base(key)
        {
            // Registers the key with the manager under this type's schema name, so any new
            // instance adds an item, including one made by ShallowClone.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// These field names are shared by the manager calls, SaveToDict and LoadFromDict. If one
        /// is renamed, values stored under the old name are no longer read.
        /// </summary>
        private static string didAchieveGoalKey = "didAchieveGoal";
        private static string didGetRewardKey = "didGetReward";
        private static string periodMinuteKey = "periodMinute";
        private static string rewardCrownKey = "rewardCrown";
        private static string crownEventStartDateKey = "crownEventStartDate";
        private static string goalConditionKey = "goalCondition";
                
        private bool _didAchieveGoal;
        
        public bool didAchieveGoal
        {
            get { return _didAchieveGoal; }
            set
            {
                // The equality check skips the manager write when the value is unchanged, so
                // assigning the same value again stores nothing.
                if(_didAchieveGoal != value)
                {
                    _didAchieveGoal = value; 
                    GDEDataManager.SetBool( _key, didAchieveGoalKey, _didAchieveGoal); 
                }
            }
        }
        
        private bool _didGetReward;
        
        public bool didGetReward
        {
            get { return _didGetReward; }
            set
            {
                if(_didGetReward != value)
                {
                    _didGetReward = value; 
                    GDEDataManager.SetBool( _key, didGetRewardKey, _didGetReward); 
                }
            }
        }
        
        private int _periodMinute;
        
        public int periodMinute
        {
            get { return _periodMinute; }
            set
            {
                if(_periodMinute != value)
                {
                    _periodMinute = value; 
                    GDEDataManager.SetInt( _key, periodMinuteKey, _periodMinute); 
                }
            }
        }
        
        private int _rewardCrown;
        
        public int rewardCrown
        {
            get { return _rewardCrown; }
            set
            {
                if(_rewardCrown != value)
                {
                    _rewardCrown = value; 
                    GDEDataManager.SetInt( _key, rewardCrownKey, _rewardCrown); 
                }
            }
        }
        
        private string _crownEventStartDate;
        
        public string crownEventStartDate
        {
            get { return _crownEventStartDate; }
            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // instance does not trigger a write.
                if(_crownEventStartDate != value)
                {
                    _crownEventStartDate = value; 
                    GDEDataManager.SetString( _key, crownEventStartDateKey, _crownEventStartDate); 
                }
            }
        }
        
        private string _goalCondition;
        
        public string goalCondition
        {
            get { return _goalCondition; }
            set
            {
                if(_goalCondition != value)
                {
                    _goalCondition = value; 
                    GDEDataManager.SetString( _key, goalConditionKey, _goalCondition); 
                }
            }
        }
        
        /// <summary>
        /// Builds a new dictionary from the in-memory fields, not from the manager. The
        /// "_gdeSchema" entry names the schema that the data belongs to.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "Game_CrownEvent");
            dict.Merge(true,didAchieveGoal.ToGDEDict(didAchieveGoalKey));
            dict.Merge(true,didGetReward.ToGDEDict(didGetRewardKey));
            dict.Merge(true,periodMinute.ToGDEDict(periodMinuteKey));
            dict.Merge(true,rewardCrown.ToGDEDict(rewardCrownKey));
            dict.Merge(true,crownEventStartDate.ToGDEDict(crownEventStartDateKey));
            dict.Merge(true,goalCondition.ToGDEDict(goalConditionKey));
    
            return dict;
        }
        
        public override void UpdateCustomItems(bool rebuildKeyList)
        {

        }
        
        /// <summary>
        /// A null dict means no schema data is available, so only saved values are read. Otherwise
        /// the schema values fill the fields first, and LoadFromSavedData then overrides any field
        /// that has a saved value. For example, a schema periodMinute of 30 with a saved 45 ends at
        /// 45, and with nothing saved it stays at 30.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null) //attempt to load from user pref saved data
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
                // TryGet writes straight into the backing fields and bypasses the setters, so
                // loading does not send the values back to the manager.
                dict.TryGetBool(didAchieveGoalKey, out _didAchieveGoal);
                dict.TryGetBool(didGetRewardKey, out _didGetReward);
                dict.TryGetInt(periodMinuteKey, out _periodMinute);
                dict.TryGetInt(rewardCrownKey, out _rewardCrown);
                dict.TryGetString(crownEventStartDateKey, out _crownEventStartDate);
                dict.TryGetString(goalConditionKey, out _goalCondition);
                //load any saved data for this key
                LoadFromSavedData(dataKey);
            }
        }
        
        /// <summary>
        /// Each Get passes the field's current value as its fallback, so a name with no saved data
        /// keeps whatever is already loaded.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _didAchieveGoal = GDEDataManager.GetBool(_key, didAchieveGoalKey, _didAchieveGoal);
            _didGetReward = GDEDataManager.GetBool(_key, didGetRewardKey, _didGetReward);
            _periodMinute = GDEDataManager.GetInt(_key, periodMinuteKey, _periodMinute);
            _rewardCrown = GDEDataManager.GetInt(_key, rewardCrownKey, _rewardCrown);
            _crownEventStartDate = GDEDataManager.GetString(_key, crownEventStartDateKey, _crownEventStartDate);
            _goalCondition = GDEDataManager.GetString(_key, goalConditionKey, _goalCondition);
        }
        
        /// <summary>
        /// Values are copied through the public setters, so each one is written to the manager
        /// under the new GUID key whenever it differs from the new item's field. The source item is
        /// left unchanged.
        /// </summary>
        public GDEGame_CrownEventData ShallowClone()
        {
            var newKey = System.Guid.NewGuid().ToString();
            var newGDEData = new GDEGame_CrownEventData(newKey);
            newGDEData.didAchieveGoal = didAchieveGoal;
            
            newGDEData.didGetReward = didGetReward;
            
            newGDEData.periodMinute = periodMinute;
            
            newGDEData.rewardCrown = rewardCrown;
            
            newGDEData.crownEventStartDate = crownEventStartDate;
            
            newGDEData.goalCondition = goalCondition;
            
            return newGDEData;
        }
    
        /// <summary>
        /// Returns the same result as ShallowClone. Every field is a bool, an int or an immutable
        /// string, so no mutable object ends up shared between the two items.
        /// </summary>
        public GDEGame_CrownEventData DeepClone()
        {
            var newGDEData = ShallowClone();
            return newGDEData;
        }
        
        /// <summary>
        /// Restores the manager's default for this one field, then fetches the item's dictionary
        /// and reads the field from it without calling the setter. The reset must come first,
        /// because reading earlier would return the old value.
        /// </summary>
        public void Reset_didAchieveGoal()
        {
            GDEDataManager.ResetToDefault(_key, didAchieveGoalKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(didAchieveGoalKey, out _didAchieveGoal);
        }
        
        public void Reset_didGetReward()
        {
            GDEDataManager.ResetToDefault(_key, didGetRewardKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(didGetRewardKey, out _didGetReward);
        }
        
        public void Reset_periodMinute()
        {
            GDEDataManager.ResetToDefault(_key, periodMinuteKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(periodMinuteKey, out _periodMinute);
        }
        
        public void Reset_rewardCrown()
        {
            GDEDataManager.ResetToDefault(_key, rewardCrownKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(rewardCrownKey, out _rewardCrown);
        }
        
        public void Reset_crownEventStartDate()
        {
            GDEDataManager.ResetToDefault(_key, crownEventStartDateKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(crownEventStartDateKey, out _crownEventStartDate);
        }
        
        public void Reset_goalCondition()
        {
            GDEDataManager.ResetToDefault(_key, goalConditionKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(goalConditionKey, out _goalCondition);
        }
        
        /// <summary>
        /// Resets all six fields in the manager, then reloads through LoadFromDict. That reads the
        /// refreshed dictionary first and then any saved data for the key.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, crownEventStartDateKey);
            GDEDataManager.ResetToDefault(_key, goalConditionKey);
            GDEDataManager.ResetToDefault(_key, periodMinuteKey);
            GDEDataManager.ResetToDefault(_key, didAchieveGoalKey);
            GDEDataManager.ResetToDefault(_key, didGetRewardKey);
            GDEDataManager.ResetToDefault(_key, rewardCrownKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
    
    #endregion
}
