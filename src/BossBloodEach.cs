/*
 * One boss health layer, drawn as a solid and a gradual sprite with sliders; depths 6 and 7 place
 * it above a layer at 3 and 4.
 */
using UnityEngine;

public class BossBloodEach : MonoBehaviour {

    public UISprite bloodColor; 
    public UISprite bloodColorGradual;

    public UISlider bloodSlider;
    public UISlider bloodSliderGradual;

    public void Init(Color _color,Color _gradualColor) {
        bloodColor.color = _color;
        bloodColorGradual.color = _gradualColor;
    }

    public void SetPercent(float percent) { 
        bloodSlider.value = percent;
        // The gradual slider leads by 10/352 of the missing part; at 0.5 it reads about 0.514, and
        // at 1 both read 1.
        bloodSliderGradual.value = percent + (1f - percent) * 10f/352f;
    }

    public void SetDepthDown() {
        bloodColor.depth = 3;
        bloodColorGradual.depth = 4;
    }

    public void SetDepthUp() {
        bloodColor.depth = 6;
        bloodColorGradual.depth = 7;
    }
}
