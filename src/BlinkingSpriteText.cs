/*
 * Toggles the SpriteText on the same GameObject between shown and hidden: it stays visible for
 * showingTime seconds, then hidden for hidingTime seconds, repeating from Start.
 */
using UnityEngine;

public class BlinkingSpriteText : MonoBehaviour {

    //-------private valuables-------
    float blinkTimer;
    bool isShowing;
    SpriteText thisText;

    //-------public valuables-------
    public bool hideAtStart = false;
    public float showingTime = 3.0f;
    public float hidingTime = 2.0f;

    // Use this for initialization
    void Start() {
        blinkTimer = 0.0f;
        thisText = gameObject.GetComponent<SpriteText>();

        // Begin
        showText(!hideAtStart);
    }

    // Update is called once per frame
    void Update() {
        blinkTimer += Time.deltaTime;

        if (isShowing && blinkTimer > showingTime) {
            // Subtracting instead of zeroing keeps the overshoot. With showingTime 3 and
            // blinkTimer 3.02, the hidden phase starts at 0.02, so the cycle does not drift.
            blinkTimer -= showingTime;
            showText(!isShowing);
        }
        else if (!isShowing && blinkTimer > hidingTime) {
            blinkTimer -= hidingTime;
            showText(!isShowing);
        }
    }

    void showText(bool state) {
        isShowing = state;
        thisText.Hide(!state);
    }
}
