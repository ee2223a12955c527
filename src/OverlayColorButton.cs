/*
 * A SimpleButton that tints its own UI2DSprite with enableColor or dislableColor whenever
 * EnableButton is set. The default disabled colour is white times 0.5, which halves alpha as well.
 */
using UnityEngine;

public class OverlayColorButton : SimpleButton
{
    public Color enableColor = Color.white;
    public Color dislableColor = Color.white * 0.5f;

    public override bool EnableButton
    {
        get
        {
            return base.EnableButton;
        }
        set
        {
            base.EnableButton = value;
            // targetSprite is fetched in Awake, so this setter needs Awake to have run on an
            // object that has a UI2DSprite.
            targetSprite.color = value ? enableColor : dislableColor;
        }
    }

    public UI2DSprite targetSprite { get; set; }

    protected override void Awake()
    {
        base.Awake();
        targetSprite = GetComponent<UI2DSprite>();
    }
}
