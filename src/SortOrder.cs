using UnityEngine;

public class SortOrder : MonoBehaviour
{

    public int defaultOrder;
    SpriteRenderer sRenderer;

    // Use this for initialization
    void Start()
    {
        sRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        sRenderer.sortingOrder = (int)(transform.position.y * -10) + defaultOrder;
    }
}
