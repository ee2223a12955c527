/*
 * Animates a floating label. It starts 0.4 units up, rises 0.05 per frame for five frames, drops
 * 0.05 per frame for the next six, and then stays put. Its alpha falls by one fifth per second, so
 * a fully opaque label fades out in five seconds.
 */
using UnityEngine;

public class LoveUplLabel : MonoBehaviour {

    UILabel label;
    UI2DSprite sprite;

    int cnt;

	// Use this for initialization
	void Start () {
        transform.Translate(0, 0.4f, 0);
        label = transform.FindChild("Label").GetComponent<UILabel>();

	}
	
	// Update is called once per frame
	void Update () {
        cnt++;

        if (cnt < 6)
        {
            transform.Translate(0, 0.05f, 0);
        }
        else if (cnt < 12)
        {
            transform.Translate(0, -0.05f, 0);
        }

        Color color = new Color(label.color.r, label.color.g, label.color.b, label.color.a-Time.deltaTime/5);
        label.color = color;
	}
}
