/*
 * Base for menu pages. Each page registers under its m_PanelType in the manager's m_Panels, and it
 * toggles its body on open and close. Registration happens in Awake when a manager is a parent.
 * Otherwise it happens in Update once the static instance exists.
 */
using UnityEngine;

public class csPanelMenuBase : MonoBehaviour {
     
    public MenuType m_PanelType;
    public MainMenuUIManager m_Manager;
    public GameObject m_Body;
    public bool m_IsOpened;

    void Awake()
    {
        m_Manager = GetComponentInParent<MainMenuUIManager>();

        if (m_Manager != null)
        {
            m_Manager.m_Panels.Add(m_PanelType, this);
        }
        // GetComponentInChildren also checks the object itself first, so m_Body is this object.
        m_Body = GetComponentInChildren<Transform>().gameObject;
        InitRef();
    }

    public virtual void InitRef()
    {

    }

    public virtual void OpenPage()
    {
        m_Body.SetActiveRecursively(true);
        m_IsOpened = true;
    }

    public virtual void ClosePage()
    {
        m_Body.SetActiveRecursively(false);
        m_IsOpened = false;
    }

    public virtual void DoUpdate()
    {

    }

	// Update is called once per frame
	void Update ()
    {
        if(m_Manager == null && MainMenuUIManager.m_Instance != null)
        {
            m_Manager = MainMenuUIManager.m_Instance;
            m_Manager.m_Panels.Add(m_PanelType, this);
        }
        DoUpdate();
	}
}
