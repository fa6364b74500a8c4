/*
 * Holds the game's persistent progress as integers in KTPlayerPrefs: stats, upgrade prices,
 * currency, kills per enemy type, adventure stars and several cycling counters. It also holds
 * in-memory session state such as game type, battle type, adventure number and ad flags. Init must
 * run first: it sets the platform flags, starts the ads, and on the first run seeds the starting
 * stats, upgrade prices and reward value. Upgrades flow through Update methods that raise a stat
 * and double its price. Per-level and per-enemy values are stored under keys built from a base key
 * plus number suffixes.
 */
using UnityEngine;
using System;

public static class Controller {

    /// <summary>
    /// These strings are the storage keys; changing one makes values saved under the old string
    /// unreachable.
    /// </summary>
    private static string strengthKey = "Sqwedas";
    private static string speedKey = "Spdddasdsadas";
    private static string staminaKey = "St;sadlwpadoasp";
    private static string firstRunKey = "Frjasdksajdaskjkj";
    private static string killsKey = "Kkalsdklasdkasl";
    private static string currencyKey = "Mlksdlasksalklk";
    private static string totalCurrencyKey = "Tkasldasjdasj";
    private static string strengthUpgradePriceKey = "Spdasl;dsalksadkl";
    private static string speedUpgradePriceKey = "St;dsalksadkl";
    private static string staminaUpgradePriceKey = "Sm;dsalksadkl";
    private static string rainKey = "Rkawldsak";
    private static string playerAttackKey = "PAalsdkasldjsa";
    private static string dayTimeKey = "dKTlwadjkasjaskjd";
    private static string levelKey = "Llaskdladaslj";
    private static string combinationKey = "CKsakdlaslx;;;;";
    private static string gamePlayCountKey = "GPKaldlwl;llk";
    private static string rewardVideoKey = "RVKlasdpqwell;;l;l";

    public static int battleEnemyCount = 3;
    public static int maxAdventures = 12;
    
    /// <summary>
    /// Per-upgrade increments. GetPoints pairs each with the matching starting value below to turn
    /// a raw stat into a 1–10 level.
    /// </summary>
    private static int strengthIncreaseValue = 6;
    private static int speedIncreaseValue = 2;
    private static int staminaIncreaseValue = 100;

    private static int strengthStartingValue = 20;
    private static int speedStartingValue = 30;
    private static int staminaStartingValue = 400;

    /// <summary>
    /// Written by DoubleAmount as the first price whenever the stored price is 0.
    /// </summary>
    private static int upgradesStartingPrice = 100;
    /// <summary>
    /// Makes Init run its body only once per process, so repeat calls neither restart ads nor
    /// recheck the first run.
    /// </summary>
    private static bool isInitialized = false;

    private static Constants.GameType gameType;
    private static Constants.EnemyType battleType;

    /// <summary>
    /// Set by Init to true on iPhone and false on Android; elsewhere it keeps the default false.
    /// AdManager skips all interstitials when it is true.
    /// </summary>
    public static bool isProVersion;
    /// <summary>
    /// Read and cleared by AdManager's interstitial listener, so at most one interstitial is shown
    /// automatically while it stays false.
    /// </summary>
    public static bool canPlayStartingAd;
    /// <summary>
    /// Selects the case in GetAdventuresData; values outside 1–12 produce empty adventure data.
    /// </summary>
    public static int adventureNumber;
    public static bool shouldSwitchToUpgrades;
    
    public static int GetGamePlayCount()
    {
        return GetValue(gamePlayCountKey);
    }

    public static void UpdateGamePlayCount()
    {
        SetValue(gamePlayCountKey, GetGamePlayCount() + 1);
    }

    /// <summary>
    /// Alternates between 0 and 1: 0 becomes 1, and 1 becomes 2, which wraps to 0. Any stored value
    /// above 1 also resets to 0.
    /// </summary>
    public static void UpdateCombinationValue()
    {
        int val = GetCombinationValue();
        val++;
        if (val > 1)
        {
            val = 0;
        }
        SetValue(combinationKey, val);
    }

    public static int GetCombinationValue()
    {
        return GetValue(combinationKey);
    }

    public static void SetGameType(Constants.GameType type)
    {
        gameType = type;
    }

    public static Constants.GameType GetGameType()
    {
        return gameType;
    }

    public static void SetBattleType(Constants.EnemyType type)
    {
        battleType = type;
    }

    public static Constants.EnemyType GetBattleType()
    {
        return battleType;
    }
    
    public static int GetDayTimeValue()
    {
        return GetValue(dayTimeKey);
    }

    /// <summary>
    /// Advances a four-step cycle: 0, 1, 2, 3, then back to 0.
    /// </summary>
    public static void SetDayTimeValue()
    {
        int val = GetDayTimeValue();
        val++;
        if (val > 3) val = 0;
        SetValue(dayTimeKey, val);
    }

    public static int GetPlayerAttackType()
    {
        return GetValue(playerAttackKey);
    }

    /// <summary>
    /// Toggles the stored attack type: 0 becomes 1, and any other value becomes 0.
    /// </summary>
    public static void SetPlayerAttackType()
    {
        int preValue = 0;
        if (GetValue(playerAttackKey) == 0)
        {
            preValue = 1;
        }
        SetValue(playerAttackKey, preValue);
    }

    public static int GetRainCount()
    {
        return GetValue(rainKey);
    }

    public static void SetRainCount()
    {
        SetValue(rainKey, GetValue(rainKey) + 1);
    }

    public static int GetRewardVideoValue()
    {
        return GetValue(rewardVideoKey);
    }

    /// <summary>
    /// Steps through 0 → 100 → 200 → 400 → 600 → 800 → 1000. Once the value reaches 1000 it stays
    /// there, because 1000 is not below 1000.
    /// </summary>
    public static void UpdateRewardVideoValue()
    {
        int val = GetRewardVideoValue();
        if (val == 0) val = 100;
        else if (val == 100) val = 200;
        else if (val < 1000) val += 200;
        SetValue(rewardVideoKey, val);
    }

    public static int GetStrengthUpgradePrice()
    {
        return GetValue(strengthUpgradePriceKey);
    }

    public static int GetSpeedUpgradePrice()
    {
        return GetValue(speedUpgradePriceKey);
    }

    public static int GetStaminaUpgradePrice()
    {
        return GetValue(staminaUpgradePriceKey);
    }

    public static int GetStrengthPoints()
    {
        return GetPoints(GetStrength(), strengthIncreaseValue, strengthStartingValue);
    }

    public static int GetSpeedPoints()
    {
        return GetPoints(GetSpeed(), speedIncreaseValue, speedStartingValue);
    }

    public static int GetStaminaPoints()
    {
        return GetPoints(GetStamina(), staminaIncreaseValue, staminaStartingValue);
    }

    /// <summary>
    /// Neither checks nor deducts currency; it only raises the stat and doubles the stored price.
    /// </summary>
    public static void UpdateStrength()
    {
        SetStrength(strengthIncreaseValue + GetStrength());
        UpdateStrengthUpgradePrice();
    }

    public static void UpdateSpeed()
    {
        SetSpeed(speedIncreaseValue + GetSpeed());
        UpdateSpeedUpgradePrice();
    }

    public static void UpdateStamina()
    {
        SetStamina(staminaIncreaseValue + GetStamina());
        UpdateStaminaUpgradePrice();
    }

    public static void UpdateKills(int type, int units)
    {
        // int.GetHashCode returns the value itself, so the type number appears twice. For type 6
        // the key is killsKey, its hash code, then "6" and "6". GetKills must build exactly the
        // same key.
        string newStringKey = killsKey + killsKey.GetHashCode() + type + type.GetHashCode();
        SetValue(newStringKey, units + GetValue(newStringKey));
    }

    public static void SetAventureStars(int level, int stars)
    {
        // Shares its key with the unlock state, so storing 0 stars makes any level except 1 read
        // as locked.
        string newStringKey = levelKey + levelKey.GetHashCode() + level + level.GetHashCode();
        SetValue(newStringKey, stars);
    }

    public static void UnlockAdventure(int level)
    {
        if (!IsAdventureUnlocked(level))
        {
            // Writes -1 to mean "unlocked, no stars yet". The guard above keeps an already earned
            // star value from being overwritten.
            string newStringKey = levelKey + levelKey.GetHashCode() + level + level.GetHashCode();
            SetValue(newStringKey, -1);
        }
    }

    public static bool IsAdventureUnlocked(int level)
    {
        string newStringKey = levelKey + levelKey.GetHashCode() + level + level.GetHashCode();
        int val = GetValue(newStringKey);
        // Level 1 always counts as unlocked; any other level is unlocked when its stored value is
        // nonzero. For example, -1 returns true and 0 returns false.
        if (val == 0 && level != 1) return false;
        return true;
    }

    public static int GetLevelStars(int level)
    {
        string newStringKey = levelKey + levelKey.GetHashCode() + level + level.GetHashCode();
        // Returns the raw stored value, which is -1 for a level that is unlocked but not yet
        // starred.
        return GetValue(newStringKey);
    }

    public static void UpdateCurrency(int units)
    {
        SetValue(currencyKey, units + GetCurrency());
        // Negative units spend currency, but the total grows only from positive units and so
        // tracks lifetime earnings. For example, +50 then -30 leaves the currency up 20 and the
        // total up 50.
        if(units > 0) SetValue(totalCurrencyKey, units + GetTotalCurrency());
    }

    public static int GetTotalKills()
    {
        int kills = 0;
        // Covers every enemy type from 1 through kEnemyEagle and skips kEnemyNone at 0.
        for (int i = 1; i <= (int)Constants.EnemyType.kEnemyEagle; i++ )
        {
            kills += GetKills(i);
        }
        return kills;
    }

    public static int GetCurrency()
    {
        return GetValue(currencyKey);
    }

    public static int GetTotalCurrency()
    {
        return GetValue(totalCurrencyKey);
    }

    public static int GetKills(int type)
    {
        string newStringKey = killsKey + killsKey.GetHashCode() + type + type.GetHashCode();
        return GetValue(newStringKey);
    }

    private static bool IsFirstRun()
    {
        // Writes a non-empty marker on its first call, so it returns true only once for this
        // storage; Init relies on calling it a single time.
        string val = KTPlayerPrefs.GetString(firstRunKey);
        if (val == null || val.Equals(string.Empty))
        {
            KTPlayerPrefs.SetString(firstRunKey, "asdlsdkasdsa");
            return true;
        }
        return false;
    }
    
    private static void UpdateStrengthUpgradePrice()
    {
        DoubleAmount(strengthUpgradePriceKey, GetStrengthUpgradePrice());
    }

    private static void UpdateSpeedUpgradePrice()
    {
        DoubleAmount(speedUpgradePriceKey, GetSpeedUpgradePrice());
    }

    private static void UpdateStaminaUpgradePrice()
    {
        DoubleAmount(staminaUpgradePriceKey, GetStaminaUpgradePrice());
    }

    private static int GetPoints(int currentValue, int increaseValue, int startingValue)
    {
        // Integer division counts whole upgrades above the start. For example, stamina 700 gives
        // (700-400)/100+1 = 4. The result is capped at 10.
        int val = ((currentValue - startingValue) / increaseValue) + 1;
        if (val > 10) val = 10;
        return val;
    }

    private static void DoubleAmount(string key, int val)
    {
        // A stored price of 0 becomes the starting price, and any other price doubles: 0 → 100 →
        // 200 → 400.
        if (val == 0) SetValue(key, upgradesStartingPrice);
        else SetValue(key, val * 2);
    }

    private static void SetStrength(int units)
    {
        SetValue(strengthKey, units);
    }

    private static void SetSpeed(int units)
    {
        SetValue(speedKey, units);
    }

    private static void SetStamina(int units)
    {
        SetValue(staminaKey, units);
    }
    
    private static void SetValue(string key, int val)
    {
        KTPlayerPrefs.SetInt(key, val);
    }

    private static int GetValue(string key)
    {
        return KTPlayerPrefs.GetInt(key);
    }

    public static void Init()
    {    
        if (!isInitialized)
        {
            isInitialized = true;
            if (Application.platform == RuntimePlatform.Android)
            {
                isProVersion = false;
                canPlayStartingAd = true;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                isProVersion = true;
                canPlayStartingAd = false;
            }
            
			// Runs after the platform flags are set, because AdManager's interstitial fetch reads
			// isProVersion.
			AdManager.Init();
			
			if (IsFirstRun())
			{
                UpdateRewardVideoValue();
                
                // Stats are written directly here, not through the Update methods, so they start
                // exactly at their starting values.
                SetStrength(strengthStartingValue);
                SetSpeed(speedStartingValue);
                SetStamina(staminaStartingValue);

                // On a first run the stored prices are 0, so each of these writes the starting
                // price of 100.
                UpdateSpeedUpgradePrice();
                UpdateStrengthUpgradePrice();
                UpdateStaminaUpgradePrice();
            }
        }
    }

    public static int GetGameTime()
    {
        // The stamina stat doubles as the game time.
        return GetStamina(); 
    }

    public static int GetStrength()
    {
        return GetValue(strengthKey);
    }

    public static int GetSpeed()
    {
        return GetValue(speedKey);
    }

    public static int GetStamina()
    {
        return GetValue(staminaKey);
    }

    /// <summary>
    /// Builds the adventure for adventureNumber. Single-target adventures use one-element arrays,
    /// while case 12 sets three parallel entries. Any other number returns empty strings, a kill
    /// count of 0 and the enum default target. extraCount stays 0 in every case, and only case 4
    /// sets an extra.
    /// </summary>
    public static Constants.AdventuresData GetAdventuresData()
    {
        string heading = string.Empty;
        string description = string.Empty;
        int[] killCount = new int[1];
        int bonusValue = 0;
        int extraCount = 0;
        Constants.EnemyType[] targetType = new Constants.EnemyType[1];
        Constants.ExtraType extraType = Constants.ExtraType.kExtraNone;

        switch (adventureNumber)
        {
            case 1:
                heading = "Birdman";
                description = "Kill 2 Swallows";
                killCount[0] = 2;
                bonusValue = 200;
                targetType[0] = Constants.EnemyType.kEnemySwallow;
                break;
            case 2:
                heading = "Eagle Hunt";
                description = "Kill an Eagle";
                killCount[0] = 1;
                bonusValue = 400;
                targetType[0] = Constants.EnemyType.kEnemyEagle;
                break;
            case 3:
                heading = "Snake Hunter";
                description = "Kills 1 Snake";
                killCount[0] = 1;
                bonusValue = 400;
                targetType[0] = Constants.EnemyType.kEnemySnake;
                break;
            case 4:
                heading = "Find your Mate";
                description = "Find a Cat";
                killCount[0] = 1;
                bonusValue = 400;
                targetType[0] = Constants.EnemyType.kEnemyCat;
                extraType = Constants.ExtraType.kExtraMate;
                break;
            case 5:
                heading = "Birdman 2";
                description = "Kill 3 Swallows";
                killCount[0] = 3;
                bonusValue = 600;
                targetType[0] = Constants.EnemyType.kEnemySwallow;
                break;
            case 6:
                heading = "Dog Takedown";
                description = "Kill 1 Doberman";
                killCount[0] = 1;
                bonusValue = 800;
                targetType[0] = Constants.EnemyType.kEnemyDoberman;
                break;
            case 7:
                heading = "Snake Hunter";
                description = "Kill 1 Snake";
                killCount[0] = 1;
                bonusValue = 800;
                targetType[0] = Constants.EnemyType.kEnemySnake;
                break;
            case 8:
                heading = "Snake Hunter 2";
                description = "Kill 2 Snakes";
                killCount[0] = 2;
                bonusValue = 800;
                targetType[0] = Constants.EnemyType.kEnemySnake;
                break;
            case 9:
                heading = "Tiger Takedown";
                description = "Kill 1 Tiger";
                killCount[0] = 1;
                bonusValue = 800;
                targetType[0] = Constants.EnemyType.kEnemyTiger;
                break;
            case 10:
                heading = "Puma Takedown";
                description = "Kill 1 Puma";
                killCount[0] = 1;
                bonusValue = 800;
                targetType[0] = Constants.EnemyType.kEnemyPuma;
                break;
            case 11:
                heading = "Dominance";
                description = "Kill 1 Lion";
                killCount[0] = 1;
                bonusValue = 800;
                targetType[0] = Constants.EnemyType.kEnemyLion;
                break;
            case 12:
                heading = "Total Dominance";
                description = "Kill 1 Lion, Kill 1 Tiger, Kill 1 Puma";
                killCount = new int[3] { 1, 1, 1 };
                bonusValue = 0;
                targetType = new Constants.EnemyType[] { Constants.EnemyType.kEnemyLion, Constants.EnemyType.kEnemyTiger, Constants.EnemyType.kEnemyPuma};
                break;
        }

        return new Constants.AdventuresData(heading, description, killCount, bonusValue, targetType, extraType, extraCount);
    }
};
