/*
 * Copies the inherited m_Title and the inspector strings into three text components on setup. Each
 * component is written without a null check, so all three must be assigned.
 */
using UnityEngine;
using TMPro;

public class cPopupSimple : cPopupBase
{
    // rive-specific texts
    [Multiline]
    public string m_Body = string.Empty;
    public string m_ButtonText = string.Empty;

    // components
    public TextMeshProUGUI m_TitleComponent;
    public TextMeshProUGUI m_BodyComponent;
    public TextMeshProUGUI m_ButtonTextComponent;

    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
        m_TitleComponent.text = m_Title;
        m_BodyComponent.text = m_Body;
        m_ButtonTextComponent.text = m_ButtonText;
    }
}
