/*
 * Opens a web-view dialog on click, using the page address chosen by linkType; the address is
 * resolved at click time, so a changed linkType applies on the next click.
 */
using UnityEngine;

public class ButtonOpenUniWebviewDialog : SimpleButton
{
    public enum LinkType {
        TERM,
        HELP,
        OFFCIAL,
        TokuteiSyouhou,
        ShikinKessai
    };

    public LinkType linkType;
    public GameObject dialogPrefab;

    protected override void Start()
    {
        base.Start();

        onClickEvent.AddListener(() => {
            UniWebViewerWindow.Popup(dialogPrefab, getConvertURL());
        });
    }
    protected string getConvertURL()
    {
        switch (linkType) {
            case LinkType.TERM:
                return "http://member.portal.example/?page_id=14";
            case LinkType.HELP:
                return "http://member.portal.example/?page_id=6";
            case LinkType.OFFCIAL:
                return "http://portal.example";
            case LinkType.TokuteiSyouhou:
                return "http://member.portal.example/?page_id=12";
            case LinkType.ShikinKessai:
                return "http://member.portal.example/?page_id=10";
            default:
                // Any unmapped value yields an empty address, which is still passed to Popup.
                return string.Empty;
        }
    }
}
