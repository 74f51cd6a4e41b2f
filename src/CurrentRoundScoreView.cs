/*
 * Shows the point count for the current round and pops its text larger on each point. AddPoints
 * raises the font size by 40, and Update shrinks it back to the size captured in Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CurrentRoundScoreView : MonoBehaviour {
    public Text PointsText;
    private int _points = 0;

    private double _enlarge = 0;
    private int _orignalFontSize;

    public void AddPoints() {
        _points++;
        PointsText.text = _points.ToString();

        _enlarge = 40;
        PointsText.fontSize += 40;
    }

    IEnumerator ScoreAnimation() {
        var wait001sec = new WaitForSeconds(0.01f);
        PointsText.fontSize += 30;
        for (int i = 0; i < 30; i ++) {
            PointsText.fontSize--;
            yield return wait001sec;
        }
    }

    private void Start() {
        _orignalFontSize = PointsText.fontSize;
    }

    private void Update() {
        if (_enlarge > 0) {
            // The extra size falls 80 units per second, so a 40-unit pop lasts half a second. Max
            // keeps the final step from dropping below the original size.
            _enlarge -= Time.deltaTime * 80;
            PointsText.fontSize = _orignalFontSize + (int)System.Math.Max(_enlarge, 0);
        }
    }
}
