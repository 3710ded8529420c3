/*
 * Shows zero to three stars by playing animation 1 on the first count star sprites and animation 0
 * on the rest; Hide switches all three at once.
 */
using UnityEngine;

public class LevelStarControl : MonoBehaviour
{
    public PackedSprite star1;
    public PackedSprite star2;
    public PackedSprite star3;

    // -------------------------------------------------
    //    Monobehaviour functions
    // -------------------------------------------------

    void Start()
    {
    }

    void Update()
    {
    }

    // -------------------------------------------------
    //    Private Functions
    // -------------------------------------------------

    // properties
    
    private int starCount;
    /// <summary>
    /// The setter updates the sprites before storing the value; the getter returns the last value
    /// set, including out-of-range ones.
    /// </summary>
    public int StarCount
    {
        get
        {
            return starCount;
        }
        set
        {
            _SetStarCount(value);
        }
    }

    // functions

    private void _SetStarCount(int count)
    {
        // Counts outside 0–3 match no case, so the sprites keep their previous animations while
        // starCount still stores the value.
        switch (count)
        {
            case 0: // no star
                star1.PlayAnim(0);
                star2.PlayAnim(0);
                star3.PlayAnim(0);
                break;

            case 1: // 1 star
                star1.PlayAnim(1);
                star2.PlayAnim(0);
                star3.PlayAnim(0);
                break;

            case 2: // 2 star
                star1.PlayAnim(1);
                star2.PlayAnim(1);
                star3.PlayAnim(0);
                break;

            case 3: // 3 star
                star1.PlayAnim(1);
                star2.PlayAnim(1);
                star3.PlayAnim(1);
                break;
        }

        starCount = count;
    }
    
    // -------------------------------------------------
    //    External Functions
    // -------------------------------------------------

    public void Hide( bool state )
    {
        // Only visibility changes; starCount and the chosen animations are left untouched.
        star1.Hide(state);
        star2.Hide(state);
        star3.Hide(state);
    }
}
