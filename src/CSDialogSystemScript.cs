/*
 * Shows a dialog with a title, message and one or two buttons, placing the buttons according to
 * the requested layout.
 */
using UnityEngine;

public class CSDialogSystemScript : MonoBehaviour {
	
	public enum YESNOBUTTON
	{
		YES_BUTTON,
		NO_BUTTON,
		YESNO_BUTTON,
	}
	public UILabel m_DialogInfo;					// 다이얼로그 메시지
	public UILabel m_DialogTitle;					// 다이얼로그 타이틀
	public GameObject m_YesButton;					// YES 버튼
	public GameObject m_NoButton;					// NO 버튼
	
	public void ShowDialog(string title,string info,YESNOBUTTON type)
	{
		gameObject.SetActiveRecursively(true);
		m_DialogInfo.text = info;
		m_DialogTitle.text = title;
		
		// Both buttons share a height of -165, and are placed 60 units left and right of centre.
		if(type == YESNOBUTTON.YESNO_BUTTON)
		{
			m_YesButton.transform.localPosition = new Vector3(-60f,-165f,0f);
			m_NoButton.transform.localPosition = new Vector3(60f,-165f,0f);
		}
		else if(type == YESNOBUTTON.YES_BUTTON)
		{
			// A single button is centred at x 0, and the other button is deactivated.
			m_YesButton.transform.localPosition = new Vector3(0f,-165f,0f);
			m_NoButton.SetActiveRecursively(false);
		}
		else if(type == YESNOBUTTON.NO_BUTTON)
		{
			m_NoButton.transform.localPosition = new Vector3(0f,-165f,0f);
			m_YesButton.SetActiveRecursively(false);
		}
	}
}
