/*
 * Displays a charge total as a dollar figure: setting _startCounter copies _earnedRewards into
 * _rewards at once, and the following frame turns the counter off.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrafficViolationCharges : MonoBehaviour
{
    public bool _startCounter;

    public float _rewards;

    public float _earnedRewards;

    public Text _thistext;

    public bool _dbgTest;

    private void Start()
    {
        _thistext = gameObject.GetComponent<Text>();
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
                _rewards = _earnedRewards;
            }
            else if (_rewards >= _earnedRewards)
            {
                _rewards = _earnedRewards;
                _startCounter = false;

            }

        }

        // Written every frame, so any text set elsewhere on this component, including the _dbgTest
        // branch, is replaced.
        _thistext.text = ("$" + _rewards.ToString());
    }
}
