/// <summary>
/// Gathers the enums shared across the game: game mode, game and camera state, extras, player and
/// enemy states, enemy types and adventure panel types. It also defines AdventuresData, a struct
/// fixed at construction that carries one adventure's text, kill targets, bonus and extra
/// requirement, read back through getter methods.
/// </summary>
public static class Constants
{
	public enum GameType {
		kGameTypeNormal,
        kGameTypeAdventures,
        kGameTypeBattles
    };

    public enum GameState{
		kGameStateNotStarted = 0,
		kGameStateStarted,
		kGameStatePaused,
        kGameStateEnded
	};

    public enum CameraState{
        kCameraStarting = 0,
        kCameraBack,
        kCameraTop,
        kCameraRotating
    };

    public enum ExtraType{
        kExtraNone = 0,
        kExtraMate
    };
    
    public enum PlayerState {
		kPlayerIdle = 0,
		kPlayerWalking,
		kPlayerRunning,
		kPlayerJumpingUp,
		kPlayerJumpingDown,
		kPlayerAttacking,
		kPlayerTakingDamage,
		kPlayerDead
	}

    public enum EnemyState{
        kEnemyFree = 0,
        kEnemyIdle,
        kEnemyRunning,
        kEnemyDead,
        kEnemyChangingDirection,
        kEnemyAttacking
    }

    /// <summary>
    /// Controller builds per-enemy kill keys from these integer values, and GetTotalKills sums
    /// types 1 through kEnemyEagle. Reordering the values would mismatch stored kill counts, and a
    /// type added after kEnemyEagle would be left out of the total.
    /// </summary>
    public enum EnemyType{
		kEnemyNone = 0,
		kEnemyTiger,
		kEnemyLion,
		kEnemyCat,
		kEnemyPuma,
		kEnemyRabbit,
		kEnemySwallow,
		kEnemySnake,
        kEnemyDoberman,
        kEnemyEagle
    }

    public enum AdventuresPanelType{
        kAdventuresPanelStart = 0,
        kAdventuresPanelFailed,
        kAdventuresPanelCompleted
    }

    /// <summary>
    /// killCount and targetType are parallel arrays: killCount[i] is how many of targetType[i] must
    /// be killed. The getters return the arrays themselves, so changing a returned array changes
    /// this struct's data.
    /// </summary>
    public struct AdventuresData {
        private string heading;
        private string description;
        private EnemyType[] targetType;
        private int[] killCount;
        private int bonusValue;
        private ExtraType extraType;
        private int extraCount;

        /// <summary>
        /// The parameter order (killCount before bonusValue and targetType) differs from the field
        /// order, so callers must follow this signature.
        /// </summary>
        public AdventuresData(string heading, string description, int[] killCount, int bonusValue, EnemyType[] targetType, ExtraType extraType, int extraCount)
        {
            this.heading = heading;
            this.description = description;
            this.killCount = killCount;
            this.bonusValue = bonusValue;
            this.targetType = targetType;
            this.extraType = extraType;
            this.extraCount = extraCount;
        }

        public string Heading()
        {
            return heading;
        }

        public string Description()
        {
            return description;
        }

        public int[] KillCount()
        {
            return killCount;
        }

        public int BonusValue()
        {
            return bonusValue;
        }

        public EnemyType[] TargetType()
        {
            return targetType;
        }

        public ExtraType Extra()
        {
            return extraType;
        }

        public int ExtraCount()
        {
            return extraCount;
        }
    }
};
