/*
 * Holds Inspector references for a creative test panel: toggles, input fields, camera sliders and
 * labels, scene objects, materials, a light and a color picker. Its only behaviour here registers
 * the first instance as the shared instance and hides the panel at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreativeTestApp : MonoBehaviour 
{
	public static CreativeTestApp instance;

	public bool isCreativeWorkOn;
	public bool isNewColorSet;
	//for ui objects
	public GameObject ScoreObj, GemsObj, LevelNumberObj;
	public Toggle ScoreToggle, GemsToggle, LevelNumberToggle, LevelDotsToggle;
	public InputField LevelNumberField, GemsField;
	public GameObject SmallPopup;
	public GameObject CameraPopup, TowerColorPopup;
	public GameObject SmallPopupUpBtnObj;
	public Slider xCameraPosSlider, yCameraPosSlider, zCameraPosSlider;
	public Slider xCameraRotSlider, yCameraRotSlider, zCameraRotSlider, cameraFieldOfViewSlider;
	public Text xCameraPosText, yCameraPosText, zCameraPosText;
	public Text xCameraRotText, yCameraRotText, zCameraRotText, cameraFieldOfViewText;
	public Camera mainCamera;
	/// <summary>
	/// Private, so this default camera pose is set in code rather than in the Inspector.
	/// </summary>
	Vector3 cameraDefaultPos=new Vector3(0, 8.9f, -16.84f);
	Vector3 cameraDefaultRot=new Vector3(35, 0, 0);

	public Toggle WaterToggle, RocksToggle, FogToggle, GroundToggle, BossLevelTextToggle, PlayerToggle, PowerBtnToggle,
	GiftBoxToggle;
	public GameObject WaterObj, GroundObj, PlayerObj, PlayerBarObj;
	public GameObject[] RocksObjArray;

	public Text TowerValueText, ThemeValueText;
	public int towerCounter, themeCounter;

	public Material WaterMat, GroundMat, ColliderMat, PlayerMat, PlayerBallMat;
	public Light DirectionalLight;

	public ColorPicker PickerObj;
	public Image Stack1Image, Stack2ValueImage, BackgroundImageValueImage, WaterImageValueImage, BallImageValueImage,
	LightValueImage, ObstacleValueImage, GroundValueImage, PlayerValueImage;
	// Use this for initialization
	void Start () 
	{
		if(instance==null)
		{
			instance=this;
		}

		// Unity does not call Start on an object that begins inactive, so the panel must start
		// active in the scene for instance to be set.
		this.gameObject.SetActive (false);	
	}
}
