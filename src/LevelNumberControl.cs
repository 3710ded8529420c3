/*
 * Shows a stage number in one of two text styles, normal or active, and hides both when the stage
 * is locked.
 */
using UnityEngine;

public class LevelNumberControl : MonoBehaviour
{
    public SpriteText numberNormal;
    public SpriteText numberActive;

    public bool isLocked;
    public int levelNumber;

    private bool isNumberActive;
    public bool IsNumberActive
    {
        get
        {
            return isNumberActive;
        }
        set
        {
            // While locked, the setter does nothing, so the stored flag and both texts stay as
            // they are.
            if (!isLocked)
            {
                isNumberActive = value;
                numberNormal.Hide(value);
                numberActive.Hide(!value);
            }
        }
    }

    // -------------------------------------------------
    //    Monobehaviour functions
    // -------------------------------------------------

    void Awake()
    {
        IsNumberActive = false;
    }

    void Start()
    {
        numberNormal.Text = levelNumber.ToString();
        numberActive.Text = levelNumber.ToString();

        // Start hides both texts for a locked button, overriding the normal number that Awake may
        // have shown.
        if (isLocked)
        {
            numberNormal.Hide(true);
            numberActive.Hide(true);
        }
    }

    void Update()
    {
    }
    
}
