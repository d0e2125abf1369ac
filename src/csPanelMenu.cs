/*
 * A menu page whose start button asks the parent menu manager to open the Prepare page. It also
 * holds text fields for the high score, gems and kills.
 */
using UnityEngine;
using UnityEngine.UI;

public class csPanelMenu : csPanelMenuBase
{
    public Text m_HighScore;
    public Text m_Gem;
    public Text m_EnemyKilled;

    public override void InitRef()
    {

    }
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void ToShop()
    {

    }

    public void BtnStart()
    {
        m_Manager.OpenPage(MenuType.Prepare);
    }
}
