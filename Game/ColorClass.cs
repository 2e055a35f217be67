/*
 * Holds one visual theme as an asset made from the Theme menu entry: a color for each scene
 * element, white until set, plus the StackArray list.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewTheme", menuName = "Theme")]
public class ColorClass : ScriptableObject
{
    /// <summary>
    /// Gem copies these as its per-hit particle colors and reads entry 0 first, so a chest needs at
    /// least one entry here.
    /// </summary>
    public Color32[] StackArray;

    public Color32 FogColor = Color.white;

    public Color32 BaseColor = Color.white;
    public Color32 PillarColor = Color.white;
    public Color32 StoneColor = Color.white;

    public Color32 WaterColor = Color.white;
    public Color32 GroundColor = Color.white;

    public Color32 LightColor = Color.white;

    public Color32 ColliderColor = Color.white;
    public Color32 ColliderParentColor = Color.white;

    public Color32 PlayerColor = Color.white;
    public Color32 PlayerBallColor = Color.white;

    public Color32 UIColor1 = Color.white;
}
