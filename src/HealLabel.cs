/*
 * Moves the label up 1.5 units and fades its alpha by a third per second. It is destroyed after
 * 0.5 s, by which time it has lost only about 0.17 alpha.
 */
using UnityEngine;

public class HealLabel : MonoBehaviour
{
	private UILabel label;
	
	void Start()
	{
		Destroy(gameObject, 0.5f);
		transform.Translate(0, 1.5f, 0);
		label = transform.FindChild("Label").GetComponent<UILabel>();
	}
	
	void Update()
	{
		label.color = new Color(label.color.r, label.color.g, label.color.b, label.color.a - (Time.deltaTime / 3));
	}
}
