/*
 * Animates a dollar figure counting up from _rewards to _earnedRewards once _startCounter is set,
 * then stops; _dbgTest jumps straight to the final value.
 */
using UnityEngine;
using UnityEngine.UI;
public class TotalRevenueBonus : MonoBehaviour
{
    public bool _startCounter;

    public float _rewards;

    public float _earnedRewards;

    public Text _thistext;

    public bool _dbgTest;

    private void Start()
    {
        _thistext = gameObject.GetComponent<Text>();
        Debug.Log("$");
    }

    // Update is called once per frame
    void Update()
    {
        if (_dbgTest)
        {
            _dbgTest = false;
            _rewards = _earnedRewards;
            _thistext.text = (_rewards.ToString());
        }

        if (_startCounter)
        {
            if (_rewards < _earnedRewards)
            {
                // Whole dollars per frame at about 9000 per second (0.016 s gives 144); an
                // overshoot is clamped on the next frame.
                _rewards += ((int)(9000 * Time.deltaTime));
            }
            else if (_rewards >= _earnedRewards)
            {
                _rewards = _earnedRewards;
                _startCounter = false;

            }

        }

        _thistext.text = ("$" + _rewards.ToString());
    }
}
