using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The near-miss label: shows the score it gave, then goes.
/// </summary>
public class NearMissEffect : MonoBehaviour
{
    public void SetText(int _score)
    {
        GetComponent<Text>().text = "Near Miss +" + _score.ToString();
        Destroy(gameObject, 1f);
    }
}
