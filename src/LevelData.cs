/*
 * Keeps each level's stars and points in two arrays indexed by absolute level number, and stores
 * them in PlayerPrefs through PlayerPrefsX. Awake loads the saved arrays, then optionally wipes or
 * fills them for debugging. Start builds the stage-select state for the world that holds
 * currentLevel. The per-world methods copy one world's slice into the public stage arrays. The
 * static helpers convert between an absolute level and a (world, stage) pair, both zero-based.
 * Updates change only memory until Save is called.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {
    public enum eDebugData {
        NONE,
        CLOSE_ALL,
        OPEN_ALL
    }

    public enum eStageSelectButtonState {
        NONE,
        LOCKED,
        UNLOCKED,
        ACTIVE
    }

    public static int levelCount = 30;
    public static int worldCount = 1;
    public static int stagePerWorld = 30;

    //-------private variables-------
    public int currentWorld;
    public int currentStage;
    public int currentLevel;
    private int[] levelStarsList;
    private int[] levelPointsList;

    //-------public variables-------
    public eStageSelectButtonState[] stageSelectButtonState;
    public int[] stageStarsList;
    public int[] stagePointsList;

    public eDebugData debugData;
    public bool isFirstTime = true;

    void Awake() {
        stageSelectButtonState = new eStageSelectButtonState[stagePerWorld];
        stageStarsList = new int[stagePerWorld];
        stagePointsList = new int[stagePerWorld];

        // With levelCount 30 and stagePerWorld 30, LevelToWorld(29) is 0, so worldCount becomes 1.
        worldCount = LevelToWorld(levelCount - 1) + 1;

        // Loading first lets CLOSE_ALL or OPEN_ALL overwrite the loaded values, and those methods
        // then save the result.
        Load();

        switch (debugData) {
            case eDebugData.CLOSE_ALL:
                ResetData();
                break;
            case eDebugData.OPEN_ALL:
                OpenAllLevel();
                break;
            default:

                break;
        }
    }

    // Use this for initialization
    void Start() {
        LoadStageSelectButtonState(LevelToWorld(currentLevel));
    }

    // Update is called once per frame
    void Update() {

    }

    void ResetData() {
        for (int i = 0; i < levelCount; i++) {
            UpdateLevelData(i, 0, 0);
        }

        Save();
    }

    void OpenAllLevel() {
        for (int i = 0; i < levelCount; i++) {
            // Every level is marked as cleared with 3 stars and 10000 points.
            UpdateLevelData(i, 3, 10000);
        }

        Save();
    }

    public void Save() {
        PlayerPrefsX.SetIntArray("levelStarsList", levelStarsList);
        PlayerPrefsX.SetIntArray("levelPointsList", levelPointsList);
        PlayerPrefs.Save();
    }

    void Load() {
        levelStarsList = PlayerPrefsX.GetIntArray("levelStarsList", 0, levelCount);
        levelPointsList = PlayerPrefsX.GetIntArray("levelPointsList", 0, levelCount);
    }

    /// <summary>
    /// Walks the world's levels in order, marking each stage UNLOCKED up to and including the first
    /// stopping level. That level becomes currentLevel, and every later stage is LOCKED. A level
    /// stops the walk if it has 0 stars, if it equals stagePerWorld - 1, or if it is level 7 while
    /// the full game is not bought. For example, stars 3, 2, 0 give stages 0 to 2 UNLOCKED,
    /// currentLevel 2, and the rest LOCKED.
    /// </summary>
    public void LoadStageSelectButtonState(int world) {
        int level = stagePerWorld * world;
        int stage = 0;
        bool isActive = false;

        for (int i = 0; i < stagePerWorld; i++) {
            stageSelectButtonState[i] = eStageSelectButtonState.NONE;
        }

        while (stage < stagePerWorld) {
            if (level < levelStarsList.Length) {
                if (isActive) {
                    stageSelectButtonState[stage] = eStageSelectButtonState.LOCKED;
                }
                else {
                    if (levelStarsList[level] == 0 || 
                        (level == (stagePerWorld - 1)) || 
                        (!ApplicationManager.instance.isFullGameBought && level == 7)) {
                            isActive = true;
                            currentLevel = level;
                    }

                    stageSelectButtonState[stage] = eStageSelectButtonState.UNLOCKED;
                }

                stage++;
                level++;
            }
            else {
                break;
            }
        }
    }

    public void LoadStageStarsList(int world) {
        int level = stagePerWorld * world;
        int stage = 0;

        for (int i = 0; i < stagePerWorld; i++) {
            stageStarsList[i] = 0;
        }

        // For world 0 this copies levelStarsList[0..29] into stageStarsList[0..29], so the array
        // must hold the world's full slice.
        while (stage < stagePerWorld) {
            stageStarsList[stage] = levelStarsList[level];
            stage++;
            level++;
        }
    }

    public void LoadStagePointsList(int world) {
        int level = stagePerWorld * world;
        int stage = 0;

        for (int i = 0; i < stagePerWorld; i++) {
            stagePointsList[i] = 0;
        }

        while (stage < stagePerWorld) {
            stagePointsList[stage] = levelPointsList[level];
            stage++;
            level++;
        }
    }

    public void LoadStageLists(int world) {
        LoadStageSelectButtonState(world);
        LoadStageStarsList(world);
        LoadStagePointsList(world);
    }

    /// <summary>
    /// Counts the leading levels that have nonzero stars. This gives the index of the first
    /// unplayed level, or the array length if every level has stars.
    /// </summary>
    int GetCurrentLevel() {
        int level = 0;

        foreach (int i in levelStarsList) {
            if (i == 0) {
                break;
            }
            level++;
        }

        return level;
    }

    public void UpdateLevelData(int world, int stage, int stars, int points) {
        int level = WorldStageToLevel(world, stage);
        UpdateLevelData(level, stars, points);
    }

    /// <summary>
    /// Nothing is written to PlayerPrefs here, so the change is lost unless Save runs afterwards.
    /// </summary>
    public void UpdateLevelData(int level, int stars, int points) {
        levelStarsList[level] = stars;
        levelPointsList[level] = points;
    }

    public int GetLevelPoints(int world, int stage) {
        int level = WorldStageToLevel(world, stage);
        return GetLevelPoints(level);
    }

    public int GetLevelPoints(int level) {
        return levelPointsList[level];
    }

    public int GetLevelStars(int world, int stage) {
        int level = WorldStageToLevel(world, stage);
        return GetLevelStars(level);
    }

    public int GetLevelStars(int level) {
        return levelStarsList[level];
    }

    public static int WorldStageToLevel(int world, int stage) {
        // World 1, stage 5 gives 1 * 30 + 5 = 35.
        return world * stagePerWorld + stage;
    }

    public static int LevelToWorld(int level) {
        return level / stagePerWorld;
    }

    public static int LevelToStage(int level) {
        // Level 35 gives world 1, so the stage is 35 - 30 = 5.
        return level - LevelToWorld(level) * stagePerWorld;
    }

    public static void LevelToWorldStage(int level, out int world, out int stage) {
        world = LevelToWorld(level);
        stage = LevelToStage(level);
    }
}
