/*
 * Keeps a first-registered static instance and switches menu pages: opening a type opens every
 * panel in m_Panels of that type and closes all the others. Start shows the Menu page, and
 * OpenInGameCam separately enables each listed UI camera.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

    public class MainMenuUIManager : MonoBehaviour
    {
        public static MainMenuUIManager m_Instance;
		
		public Text m_HeroName;

		public Camera[] InGameUICams;

		public Dictionary<MenuType, csPanelMenuBase> m_Panels = new Dictionary<MenuType, csPanelMenuBase>();

		void Awake() 
		{
			// A second manager's Awake leaves the first instance in place.
			if(m_Instance == null)
			{
				m_Instance = this;
			}
		}

		public void OpenInGameCam()
		{
			foreach (Camera cam in InGameUICams)
			{
				cam.enabled = true;
			}
		}
		
		void Start()
		{
			OpenPage(MenuType.Menu);
		}
		
		public void OpenPage (MenuType type) 
		{
			foreach (csPanelMenuBase mPanel in m_Panels.Values) 
			{
				if(mPanel.m_PanelType == type)
				{
					mPanel.OpenPage();
				}
				else
				{
					mPanel.ClosePage();
				}
			}
		}
    }
