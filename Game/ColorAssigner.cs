/*
 * Applies the current colour theme to shared materials, the light, the fog and the main camera's
 * background whenever ColorManager raises changeColor. Subscribing in OnEnable and unsubscribing
 * in OnDisable keeps a disabled or destroyed assigner from being called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAssigner : MonoBehaviour
{
    public Material BaseMat;
    public Material PillarMat;
    public Material StoneMat;
    public Material WaterMat;
    public Material GroundMat;
    public Material ColliderMat;
    public Material ColliderParentMat;
    public Material PlayerMat;
    public Material PlayerBallMat;
    public Light DirectionalLight;
    public Image BarImage;
    public Image FireBallBtnImage;

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        ColorManager.changeColor += SelectType;
    }

    private void OnDisable()
    {
        ColorManager.changeColor -= SelectType;
    }


    /// <summary>
    /// Colours are written into the Material assets themselves, so every renderer using them
    /// changes at once.
    /// </summary>
    void SelectType()
    {
        BaseMat.color = ColorManager.instance.CurrentColorObj.BaseColor;
        PillarMat.color = ColorManager.instance.CurrentColorObj.PillarColor;
        StoneMat.color = ColorManager.instance.CurrentColorObj.StoneColor;
        GroundMat.color = ColorManager.instance.CurrentColorObj.GroundColor;

        // With isV15AB, the collider takes a fixed colour instead of the theme's.
        if (GameManager.instance.isV15AB)
        {
            ColliderMat.color = new Color32(240, 44, 44, 255);
        }
        else
        {
            ColliderMat.color = ColorManager.instance.CurrentColorObj.ColliderColor;
        }

        ColliderParentMat.color = ColorManager.instance.CurrentColorObj.ColliderParentColor;
        PlayerMat.color = ColorManager.instance.CurrentColorObj.PlayerColor;
        PlayerBallMat.color = ColorManager.instance.CurrentColorObj.PlayerBallColor;
        WaterMat.color = ColorManager.instance.CurrentColorObj.WaterColor;

        DirectionalLight.color = ColorManager.instance.CurrentColorObj.LightColor;

        RenderSettings.fogColor = ColorManager.instance.CurrentColorObj.FogColor;
        // The camera background matches the fog colour, so empty sky and fog look the same.
        Camera.main.backgroundColor = ColorManager.instance.CurrentColorObj.FogColor;
    }
}
