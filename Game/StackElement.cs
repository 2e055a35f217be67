/*
 * Keeps one of several prepared child variants, gives it a shared material and records that
 * material's colour, then destroys the other variants.
 */
using UnityEngine;

public class StackElement : MonoBehaviour {

    public Color32 myColor;
    public Material MyMaterial;

    public GameObject CurrentActiveChild;
    public GameObject[] ChildsArray;
	// Use this for initialization
	void Start () {
	
	}

    public void SetMatColors(int _index, Material _sharedMat)
    {
        MyMaterial = _sharedMat;
        // _index must lie within ChildsArray.
        CurrentActiveChild = ChildsArray[_index];
        CurrentActiveChild.SetActive(true);
        CurrentActiveChild.GetComponent<MeshRenderer>().sharedMaterial = MyMaterial;
        myColor = MyMaterial.color;

        for (int i = 0; i < ChildsArray.Length; i++)
        {
            if (i != _index)
            {
                Destroy(ChildsArray[i]);
            }
        }
    }
}
