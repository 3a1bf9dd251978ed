using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Lowers graphics quality once enough slow frames pile up. It only ever lowers quality and never
/// raises it again.
/// </summary>
public class PerformanceMonitor : MonoBehaviour {

	private const int punishRate = 1;
	private const int recoverRate = 3;
	private const int performanceThreshhold = 30;
	private const int defaultFrameRate = 30;
	
	private int droppedFrames;
	
	private float targetLatency;
	
	private Antialiasing antiAliasing;
	
	// Use this for initialization
	void Start () {
		targetLatency = 1f / defaultFrameRate;
		droppedFrames = 0;
	
		antiAliasing = Camera.main.GetComponent<Antialiasing> ();
		if (antiAliasing == null) {
			Debug.LogWarning ("PerformanceMonitor could not locate anti-aliasing component, will not be able to increase performance by disabling it.");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.targetFrameRate != -1) {
			targetLatency = 1f / Application.targetFrameRate;
		}
	
		if (Time.deltaTime > targetLatency) { //We are behind where we want to be
			droppedFrames++;
		} else {
			// Each good frame takes back three slow frames, so occasional spikes never add up to
			// the threshold.
			droppedFrames -= recoverRate;
			if (droppedFrames < 0) {
				droppedFrames = 0; 
			}
		}
	
		if (droppedFrames >= performanceThreshhold) { //We are behind where 
			// The counter keeps rising while frames stay slow, so this logs for the counts 30 to
			// 39, at most ten times in a row.
			if (droppedFrames - performanceThreshhold < 10) { //Only post first message
				Debug.LogWarning ("Performance threshhold reached, reducing quality to improve framerate.");
			}
			reduceQuality ();
		}
	}

	/** 
  	* Here we should adapt graphical settings to meet performance requirements
  	*/
	private void reduceQuality () {
		// This is called every frame above the threshold, so it must be harmless to repeat.
		if (antiAliasing != null) {
			antiAliasing.enabled = false;
		} else {
			Debug.LogWarning ("Unable to lower antialiasing quality; relevant component couldn't be found.");
		}
	}


}
