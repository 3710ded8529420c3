using UnityEngine;

public class CoinState : MonoBehaviour
{
    private SpriteText stateText;
    
    
    // Use this for initialization
    void Start()
    {
        stateText = GetComponent<SpriteText>();

        // Shows collected over total, e.g. "3/10", fixed at Start; the object is destroyed after 2
        // s.
        stateText.Text = GameStatistics.instance.coinHas.ToString() + "/" + GameStatistics.instance.coinTotal;

        // destroy itself in a few moments
        Invoke( "DestroyThis", 2.0f);
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void DestroyThis()
    {
        Destroy(this.gameObject);
    }
}
