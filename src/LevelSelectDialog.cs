/*
 * Builds the level-select grid for the world that holds the current level. On Start it removes
 * earlier buttons, reloads that world's stage lists from LevelData, then creates one
 * LevelListButton prefab per stage, places it on a six-column grid around the dialog and sets its
 * state and stars. The button array is static, so LevelListButton can reach other buttons through
 * SetButtonState. Back and OK both close the dialog through CustomizationGUI after one frame.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectDialog : MonoBehaviour
{
    private static LevelListButton[] levelButtonList;

    /// <summary>
    /// Offsets are 102 units apart and centred on the dialog; six columns by five rows covers at
    /// most 30 stage indices.
    /// </summary>
    private static float[] levelButtonPosX = new float[] {
                                                            -255f, -153f, -51f, 51f, 153f, 255f
                                                        };
    private static float[] levelButtonPosY = new float[] {
                                                            204f, 102f, 0f, -102f, -204f
                                                         };

    // -------------------------------------------------
    //    Monobehaviour functions
    // -------------------------------------------------

    void Start()
    {
        // The array is sized before OnShow, whose DeleteLevelButtons loops over its length.
        levelButtonList = new LevelListButton[LevelData.stagePerWorld];
        OnShow();
    }

    void Update()
    {
    }

    // -------------------------------------------------
    //    External Functions
    // -------------------------------------------------

    public LevelData.eStageSelectButtonState[] stageSelectButtonState;
    public int[] stageStarsList;
    public int[] stagePointsList;

    public bool CreateLevelButton( int stageIdx )
    {
        int c, r;    // c == column, r == row

        c = GetColumnIndex(stageIdx);
        r = GetRowIndex(stageIdx);

        // Both indices are -1 for an index outside 0 to stagePerWorld − 1; then no button is made
        // and false is returned.
        if ((c > -1) && (r > -1))
        {
            GameObject obj;

            obj = (GameObject) Instantiate(Resources.Load("sc_prefabs/GUI/LevelListButton"));

            LevelListButton levelButton;
            levelButton = obj.GetComponent<LevelListButton>();
            levelButton.name = "LevelListButton " + stageIdx.ToString();
            levelButton.StageID = stageIdx;

            Vector3 pos = transform.position;
            // For example, stage 7 is row 1, column 1, so it sits at (−153, 102) from the dialog's
            // position, with z lowered by 15.
            Vector3 pos_btn = new Vector3(pos.x + levelButtonPosX[c], pos.y + levelButtonPosY[r], pos.z - 15f);
            
            levelButton.transform.position = pos_btn;
            levelButton.transform.parent = transform;

            // Reads the arrays filled by RefreshStageLists, so OnShow refreshes before it
            // populates.
            levelButton.Set(stageSelectButtonState[stageIdx], stageStarsList[stageIdx]);

            levelButtonList[stageIdx] = levelButton;

            return true;
        }

        return false;
    }

    public void Hide( bool state )
    {
        GuiHideController.HideImmediately(gameObject.name, state);


    }

    // -------------------------------------------------
    //    Events
    // -------------------------------------------------

    void OnBackButton()
    {
        StartCoroutine(CoroutineBack());
    }
    
    IEnumerator CoroutineBack()
    {
        yield return 0;

        CustomizationGUI.instance.ShowLevelSelectDialog(false);
    }

    void OnOkButton()
    {
        StartCoroutine(CoroutineOk());
    }

    IEnumerator CoroutineOk()
    {
        yield return 0;

        CustomizationGUI.instance.ShowLevelSelectDialog(false);
    }

    // -------------------------------------------------
    //    Private functions
    // -------------------------------------------------

    // functions

    private void DeleteLevelButtons()
    {
        for (int i = 0; i < levelButtonList.Length; ++i)
        {
            if (levelButtonList[i] != null)
            {
                DestroyImmediate(levelButtonList[i]);
                levelButtonList[i] = null;
            }
        }
    }

    private void RefreshStageLists()
    {
        LevelData levelData;
        levelData = ApplicationManager.instance.GetLevelData();

        // call these functions to reload world stage data
        int worldTo = LevelData.LevelToWorld(levelData.currentLevel);
        // The world is derived from the current level, and its stage lists are reloaded before the
        // arrays are read below.
        ApplicationManager.instance.GetLevelData().LoadStageLists( worldTo );

        // refresh member pointer
        stageSelectButtonState = ApplicationManager.instance.GetLevelData().stageSelectButtonState;
        stageStarsList = ApplicationManager.instance.GetLevelData().stageStarsList;
        stagePointsList = ApplicationManager.instance.GetLevelData().stagePointsList;
    }

    private void PopulateLevelButtons()
    {
        for (int i = 0; i < LevelData.stagePerWorld; ++i)
        {
            CreateLevelButton(i);
        }
    }

    private void OnShow()
    {
        // delete existing objects
        DeleteLevelButtons();

        // refresh our stage list
        RefreshStageLists();

        // repopulate level selection buttons
        PopulateLevelButtons();
    }

    




    // static function

    public static void SetButtonState(int idx, LevelData.eStageSelectButtonState state)
    {
        // Indices at or above stagePerWorld are ignored.
        if (idx < LevelData.stagePerWorld)
        {
            levelButtonList[idx].ButtonState = state;
        }
    }

    /// <summary>
    /// The column is what remains after whole rows of six; for example, index 14 is row 14 / 6 = 2
    /// and column 14 − 12 = 2. Out-of-range indices give -1.
    /// </summary>
    public static int GetColumnIndex(int index)
    {
        if ((index > -1) && (index < LevelData.stagePerWorld))
        {
            return index - ((GetRowIndex(index) * 6));
        }

        return -1;
    }

    public static int GetRowIndex(int index)
    {
        if ((index > -1) && (index < LevelData.stagePerWorld))
        {
            // Integer division puts indices 0–5 in row 0 and 6–11 in row 1.
            return index / 6;
        }

        return -1;
    }
}
