/*
 * Adapts the quality level to the frame rate and draws a frame-time readout. Update keeps a
 * smoothed frame time in deltaTime, which both the quality check and OnGUI read. ChangeQL gates
 * the check: Start and every check set it and launch ChangeQualityTimer, which clears it 30 s
 * later, so at most one quality step happens per 30 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Rendering;

public class FPSController : MonoBehaviour 
{
    float deltaTime = 0.0f;
    int qualityLevel;
	float AverageFPS;
	int AverageCounter;
	bool ChangeQL = true;
	
	void Start()
	{
		StartCoroutine(ChangeQualityTimer());
	}

    void Update()
    {
		// Exponential moving average with weight 0.1: from 0.020 s, a 0.010 s frame gives 0.020 +
		// (0.010 - 0.020) * 0.1 = 0.019 s.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        qualityLevel = QualitySettings.GetQualityLevel();
        float FPS = 1.0f / deltaTime;
        // Quality is checked only while ChangeQL is false. Each check sets it true, and
        // ChangeQualityTimer clears it again 30 s later.
        if(!ChangeQL)
            {         
            // Below 50 fps drop one level, above 62 raise one, kept within levels 0 to 5; between
            // the thresholds nothing changes, but the timer still restarts.
            if(FPS < 50 && qualityLevel-1 >= 0)
            {
                // Time.timeScale is left at 1 afterwards, whatever it was before.
                Time.timeScale = 0;
                QualitySettings.SetQualityLevel((qualityLevel-1), true);
                Time.timeScale = 1;
                ChangeQL = true;
                StartCoroutine(ChangeQualityTimer());
                print("QualityLevel verringert !");
            }
            else if(FPS > 62 && qualityLevel+1 <= 5)
            {
                Time.timeScale = 0;
                QualitySettings.SetQualityLevel((qualityLevel+1), true);
                Time.timeScale = 1;
                ChangeQL = true;
                StartCoroutine(ChangeQualityTimer());
                print("QualityLevel erhöht !");
            }else{
                ChangeQL = true;
                StartCoroutine(ChangeQualityTimer());
            }
        }
    }

    void OnGUI()
    {
		{
            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();

            Rect rect = new Rect(0, 0, w, h * 2 / 100);
            style.alignment = TextAnchor.UpperLeft;
            // Font size is 5% of screen height with integer division, e.g. 1080 px gives 54; the
            // rect is 2% high, 21 px.
            style.fontSize = h * 2 / 40;
            style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps) QualityLevel: {2:0} ({3:0}x{4:0})", msec, fps, qualityLevel, Screen.width, Screen.height);
            GUI.Label(rect, text, style);
        }
    }

    IEnumerator ChangeQualityTimer()
    {
        yield return new WaitForSeconds(30.0f);
        ChangeQL = false;
    }
}
