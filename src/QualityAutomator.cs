/*
 * Steps the quality level up or down based on frame rate during gameplay, and sizes the heavy-rain
 * particles to match the current level. A step happens only after more than switchThreshold
 * consecutive frames above maxFrameRate or below minFrameRate.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityAutomator : MonoBehaviour {

	public int maxFrameRate;
	public int minFrameRate;
	int maxQualityLevel;
	public int switchThreshold;
	int upCounter;
	int downCounter;
	int timesIncreased;
	int timesDecreased;
	public int timesDecreasedCutoff;
	public bool qualityLevelLocked;

	float FPS;
	int QualityLevel;

	Text FPSText;
	Text QualityLevelText;

	public bool enableQualityAutomator;

	[Header("Project Specific")]
	public ParticleSystem PFXHeavyRain;

	Menu menu;
	

	void Start () {
		// Gives the last index, e.g. five for six quality names.
		maxQualityLevel = QualitySettings.names.GetUpperBound(0);
		menu = FindObjectOfType<Menu>();

		QualityLevel = maxQualityLevel;
	}
	
	void Update () {
		// For example, a smoothDeltaTime of 0.02 gives 50 FPS.
		FPS = 1f/Time.smoothDeltaTime;
		QualityLevel = QualitySettings.GetQualityLevel();

		if(enableQualityAutomator  &&  menu.menuState == Menu.MenuStates.Game) {
			// With a cutoff of 2, the third decrease locks the level against increases; decreases
			// still continue.
			if(timesDecreased > timesDecreasedCutoff) {
				qualityLevelLocked = true;
			}

			if(FPS > maxFrameRate  &&  qualityLevelLocked == false) {
				upCounter++;
				if(upCounter > switchThreshold  &&  QualityLevel < maxQualityLevel) {
					QualitySettings.IncreaseLevel();
					QualityLevel = QualitySettings.GetQualityLevel();
					upCounter = 0;
					timesIncreased++;
				}
			}
			else {
				upCounter = 0;
			}
			if(FPS < minFrameRate) {
				downCounter++;
				if(downCounter > switchThreshold  &&  QualityLevel > 0) {
					QualitySettings.DecreaseLevel();
					QualityLevel = QualitySettings.GetQualityLevel();
					downCounter = 0;
					timesDecreased++;
				}
			}
			else {
				downCounter = 0;
			}
		}

		// The level is read every frame even when automation is off, so manual changes also resize
		// the rain. Levels above 5 leave the last settings in place.
		if(QualityLevel == 0) {

			PFXHeavyRain.maxParticles = 2000;
			PFXHeavyRain.emissionRate = 200;
		}

		if(QualityLevel == 1) {
			PFXHeavyRain.maxParticles = 2000;
			PFXHeavyRain.emissionRate = 200;
		}

		if(QualityLevel == 2) {
			PFXHeavyRain.maxParticles = 5000;
			PFXHeavyRain.emissionRate = 500;
		}

		if(QualityLevel == 3) {
			PFXHeavyRain.maxParticles = 7500;
			PFXHeavyRain.emissionRate = 750;
		}

		if(QualityLevel == 4) {
			PFXHeavyRain.maxParticles = 10000;
			PFXHeavyRain.emissionRate = 1000;
		}

		if(QualityLevel == 5) {
			PFXHeavyRain.maxParticles = 10000;
			PFXHeavyRain.emissionRate = 1000;
		}

			
	}
		
}
