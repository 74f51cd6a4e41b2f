using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swells the Text on its object and lets it shrink back to its resting size, the way
/// CurrentRoundScoreView swells its label.
/// </summary>
public class Enlarge : MonoBehaviour
{
    private float _enlarge = 0;
    private int _restingFontSize;

    public void StartEnlarge()
    {
        var text = GetComponent<Text>();
        // A swell that starts while the last one shrinks keeps the resting size of the first.
        if (_enlarge <= 0)
        {
            _restingFontSize = text.fontSize;
        }
        _enlarge = 40;
        text.fontSize = _restingFontSize + 40;
    }

    private void Update()
    {
        if (_enlarge > 0)
        {
            _enlarge -= Time.deltaTime * 80;
            GetComponent<Text>().fontSize = _restingFontSize + (int)System.Math.Max(_enlarge, 0);
        }
    }
}
