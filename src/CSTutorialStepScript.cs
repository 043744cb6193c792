/*
 * Shows the overlay panel that matches the saved tutorial step and keeps every other tutorial
 * panel hidden. Start registers the instance in a static field and hides all panels. The static
 * ChangeStep then forwards to that instance's DoChange, which hides everything again, looks up the
 * panel for CSSaveDataScript.m_TutorialStep and fades it in. Callers therefore update the saved
 * step first and call ChangeStep after it. They can call it only once some instance's Start has
 * run.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSTutorialStepScript : MonoBehaviour {
	public UIPanel m_PlayGamePanel;//1.遊戲
	public UIPanel m_SelectTutorialThemePanel;//2.選擇教程主題
	public UIPanel m_ViewRefereePanel;//3.流程與評分說明
	public UIPanel m_SelectTutorialScenePanel;//4.選擇教程關卡等級
	public UIPanel m_PressBikiniStorePanel;//5.BiKini選擇按鈕
	public UIPanel m_RentBikiniPanel;//6.租借比基尼
	public UIPanel m_SelectBikiniPanel;//7.選擇比基尼
	public UIPanel m_PressPlayPanel;//8.開始遊戲
	public UIPanel m_SelectPhotoPanel;//9.選擇照片
	public UIPanel m_PressHomeButtonPanel;//10.按首頁
	public UIPanel m_PressMissionPanel;//11.按任務
	public UIPanel m_GetMissionRewardPanel;//12.領取獎勵
	public UIPanel m_MissionClosePanel;//13.關閉任務
	public UIPanel m_Level2Panel;//14.進入關卡2
	public UIPanel m_BuyLevel2Panel;//15.購買關卡2
	public UIPanel m_SelectMissionRewardBikiniPanel;//16.選擇任務獎勵比基尼
	public UIPanel m_PressItemStorePanel;//17.按購買道具
	public UIPanel m_BuyNewPlayerPackagePanel;//18.購買新手禮包
	public UIPanel m_TutorialOverPanel;//19.結束教學
	
	/// <summary>
	/// Set in Start. With several instances, the one whose Start ran last receives every ChangeStep
	/// call.
	/// </summary>
	protected static	CSTutorialStepScript	m_This = null;
	
	// Use this for initialization
	void Start () {
		// Until this assignment, ChangeStep has no instance to forward to and fails on a null
		// m_This.
		m_This = this;		
		Clear();
	}
	
	/// <summary>
	/// Dereferences all 19 panel fields, so each one must be assigned in the inspector, or this
	/// throws.
	/// </summary>
	private void Clear(){
		m_PlayGamePanel.gameObject.SetActiveRecursively(false);//1.遊戲
		m_SelectTutorialThemePanel.gameObject.SetActiveRecursively(false);//2.選擇教程主題
		m_ViewRefereePanel.gameObject.SetActiveRecursively(false);//3.流程與評分說明
		m_SelectTutorialScenePanel.gameObject.SetActiveRecursively(false);//4.選擇教程關卡等級
		m_PressBikiniStorePanel.gameObject.SetActiveRecursively(false);//5.BiKini選擇按鈕
		m_RentBikiniPanel.gameObject.SetActiveRecursively(false);//6.租借比基尼
		m_SelectBikiniPanel.gameObject.SetActiveRecursively(false);//7.選擇比基尼
		m_PressPlayPanel.gameObject.SetActiveRecursively(false);//8.開始遊戲
		m_SelectPhotoPanel.gameObject.SetActiveRecursively(false);//9.選擇照片
		m_PressHomeButtonPanel.gameObject.SetActiveRecursively(false);//10.按首頁
		m_PressMissionPanel.gameObject.SetActiveRecursively(false);//11.按任務
		m_GetMissionRewardPanel.gameObject.SetActiveRecursively(false);//12.領取獎勵
		m_MissionClosePanel.gameObject.SetActiveRecursively(false);//13.關閉任務
		m_Level2Panel.gameObject.SetActiveRecursively(false);//14.進入關卡2
		m_BuyLevel2Panel.gameObject.SetActiveRecursively(false);//15.購買關卡2
		m_SelectMissionRewardBikiniPanel.gameObject.SetActiveRecursively(false);//16.選擇任務獎勵比基尼
		m_PressItemStorePanel.gameObject.SetActiveRecursively(false);//17.按購買道具
		m_BuyNewPlayerPackagePanel.gameObject.SetActiveRecursively(false);//18.購買新手禮包
		m_TutorialOverPanel.gameObject.SetActiveRecursively(false);//19.結束教學
	}
	
	/// <summary>
	/// With show false this only hides everything. Several steps share one panel, e.g. PRESS_PLAY_FIRST and
	/// PRESS_PLAY_SECOND both show m_PlayGamePanel. A step with no branch below leaves all panels
	/// hidden.
	/// </summary>
	public void DoChange(bool show){
		// Hides the previous step's panel before a new one is chosen, so at most one panel is
		// visible after a call.
		Clear();
		if(!show) return;
		
		// Stays null for any step not matched below, which skips the fade-in.
		UIPanel _panel = null;
		// The branches only read m_TutorialStep and never change it, so the same step always picks
		// the same panel.
		if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND){			_panel = m_PlayGamePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME
			   || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME2){			_panel = m_SelectTutorialThemePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE){			_panel = m_ViewRefereePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1
			   || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2){			_panel = m_SelectTutorialScenePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE
			   || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE2){			_panel = m_PressBikiniStorePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI){			_panel = m_RentBikiniPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINI){			_panel = m_SelectBikiniPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_BUTTON
			   || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PLAY_LV2)			{_panel = m_PressPlayPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO){			_panel = m_SelectPhotoPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON){			_panel = m_PressHomeButtonPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON){			_panel = m_PressMissionPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.GET_MISSIONREWARD){			_panel = m_GetMissionRewardPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TASK_COLSE){			_panel = m_MissionClosePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV2){			_panel = m_Level2Panel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_TUTORIALSCENELV2){			_panel = m_BuyLevel2Panel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINIFROMTASK){			_panel = m_SelectMissionRewardBikiniPanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_ITEMSTORE){			_panel = m_PressItemStorePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING){			_panel = m_BuyNewPlayerPackagePanel;}
		else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER){			_panel = m_TutorialOverPanel;}
		
		if(_panel != null){
			_panel.gameObject.SetActiveRecursively(true);
			// Set to 0 after activation so the fade starts from invisible rather than from
			// whatever alpha the panel last had.
			_panel.alpha = 0f;
			// Raises alpha to 1 with EaseOutSine through the shared tween helper.
			CSCommonFunctionScript.BlendingToOne(_panel, "alpha", 1f, EaseType.EaseOutSine, null, 0.25f);
		}
	}
	
	/// <summary>
	/// Static entry point, so callers need no reference to the instance; with no argument it shows
	/// the current step's panel.
	/// </summary>
	public static void ChangeStep(bool show=true){ m_This.DoChange(show); }
}
