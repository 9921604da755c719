/// <summary>
/// Every achievement AchievementManager maps to a game-service id. The names are also the
/// PlayerPrefs keys of the local progress.
/// </summary>
public enum EAchivement {
	COMPLETE_25_WAVES,
	COMPLETE_100_WAVES,
	COMPLETE_200_WAVES,
	KILL_100_ASAULT_RIFLE,
	KILL_100_PISTOL,
	KILL_50_FLAMETHROWER,
	USE_40_POWERUPS,
	COLLECT_500_SKULLS,
	COLLECT_100_SUBSTANCE,
	KILL_50_SUPERCHARGE,
	LEVEL_1_DEFAULT_GUN_ONLY,
	SURVIVE_4_WAVES_NO_HEALTPACK,
	FAIL_AND_RESTART_3_TIMES,
	GET_3_STARS_FIRST_5_LEVELS,
	GET_3_STARS_LEVEL_15,
}
