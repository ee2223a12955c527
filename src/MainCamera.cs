/*
 * Fits the camera viewport once on Awake to a height-to-width ratio of 1.5, adding bars where
 * needed, then removes this component.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    void Awake()
    {
        Camera mainCam = gameObject.GetComponent<Camera>();
        //使用するアスペクト比
        float useAspect = 3f / 2f;
        //実機のアスペクト比
        float nowAspect = (float)Screen.height / (float)Screen.width;
        float width = 0f;
        float height = 0f;

        //広すぎる状態なら　縦合わせ
        if( useAspect > nowAspect )
        {
            width = nowAspect / useAspect;
            mainCam.rect = new Rect((1- width) * 0.5f, 0f, width, 1f);
        }
        //狭すぎる状態なら　横合わせ
        else
        {
            height = useAspect / nowAspect;
            mainCam.rect = new Rect(0f, (1- height) * 0.5f,1f, height);
        }
        Destroy(this);
    }
}
