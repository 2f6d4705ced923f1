/*
 * On leaving the shop, shows the saved equipped character on the results character, when one is
 * assigned, and reapplies the main character shader.
 */
using UnityEngine;

public class cShopExit : MonoBehaviour
{
    public c3DMenuCharacter m_ResultsCharacter;

    public void OnShopExit()
    {
        if( m_ResultsCharacter != null )
        {
            m_ResultsCharacter.ChangeCharacter( cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter(), false );
        }

        cGameManager.GetInstance().SetMainCharacterShader();
    }
}
