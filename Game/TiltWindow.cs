/*
 * Tilts this object toward the mouse around its starting rotation, easing toward the target each
 * frame.
 */
using UnityEngine;

public class TiltWindow : MonoBehaviour
{ 
	Transform mTrans;
	Quaternion mStart;

	public Vector2 range = new Vector2(5f, 3f);
    Vector2 mRot = Vector2.zero;

    void Start () {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }
	
	void Update () {
        Vector3 mouse = Input.mousePosition;

        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;
        // The mouse offset from the screen centre is scaled to -1..1; with the default range, the
        // right edge gives up to 5 degrees of yaw and the top edge -3 degrees of pitch.
        float x = Mathf.Clamp((mouse.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((mouse.y - halfHeight) / halfHeight, -1f, 1f);
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);

        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
