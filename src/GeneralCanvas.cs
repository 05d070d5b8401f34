using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// It is created to persist while we change the scene, it contains important elments
/// </summary>
[DisallowMultipleComponent]
public class GeneralCanvas : MonoBehaviour {
	public static GeneralCanvas instance;//we'll need it in some cliks, so we won't need to retreive the gameobject again
	public AudioClip lazerSound;//sound for button clicks
	[HideInInspector]
	public AudioSource[] audioSources;//the audio sources we have on this gameobject


	/// <summary>
	/// The first instance survives scene loads. Later copies hand it their scene's main camera if
	/// it has none, then destroy themselves.
	/// </summary>
	void Awake()
	{
        // if we dont have an instance (singelton)
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {//the instance already exists
			Canvas instanceCanvas = instance.GetComponent<Canvas> ();//get canvs component
			if (instanceCanvas.worldCamera == null) {//if we don't have camera, assign the camera
				instanceCanvas.worldCamera = Camera.main;
			}
			Destroy (gameObject);//destory the new one
		}

		// Destroy is deferred to the end of the frame, so this line still runs on a discarded
		// copy. Other code uses index 1 as the effects source.
		audioSources = GetComponents<AudioSource> ();

	}
	void Start(){
		print ("staart");
		Singleton<WelmeZoAdmob>.instance.showBanner ();
	}

	public void PlayLazerSound(){
		// This sets the clip on the shared effects source, which replaces any clip set there
		// before.
		audioSources[1].clip = lazerSound;
		audioSources [1].Play ();
	}


}
