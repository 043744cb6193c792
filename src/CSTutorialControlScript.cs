/*
 * Runs a paged tutorial window. Pages stay inactive until the window has scaled up, and Update
 * keeps one checkbox per page in step with the page UICenterOnChild has centered. Closing scales
 * the window down, then ends the tutorial, saves it and removes the panel.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class CSTutorialControlScript : MonoBehaviour
{
    public Transform m_LeftAnchor;
    public Transform m_LeftTopAnchor;
    public Transform m_LeftBottomAnchor;

    public Transform m_RightAnchor;
    public Transform m_RightTopAnchor;
    public Transform m_RightBottomAnchor;

    public UICheckbox[] m_PageCheckArray;
    public GameObject[] m_PageArray;

    public UICenterOnChild m_CenterOnChild;

    protected int m_PageIndex = 0;
    protected bool m_IsFirst = true;

    void Start()
    {
        foreach (GameObject obj in m_PageArray)
        {
            obj.SetActiveRecursively(false);
        }
    }

    void ChangeCheckBox()
    {
        // Exactly one box is checked when m_PageIndex is within the array; all the others are
        // cleared.
        for (int i = 0; i < m_PageCheckArray.Length; ++i)
        {
            if (i == m_PageIndex)
            {
                m_PageCheckArray[i].isChecked = true;
            }
            else
            {
                m_PageCheckArray[i].isChecked = false;
            }
        }
    }

    void Update()
    {
        if (m_CenterOnChild.centeredObject)
        {
            // The page is found by a digit in the centered object's name, tried from 1 to 4 in
            // order, so a name holding both "1" and "3" maps to index 0; a name with none of them
            // leaves the index as it was.
            if (m_CenterOnChild.centeredObject.name.Contains("1"))
            {
                m_PageIndex = 0;
                ChangeCheckBox();
            }
            else if (m_CenterOnChild.centeredObject.name.Contains("2"))
            {
                m_PageIndex = 1;
                ChangeCheckBox();
            }
            else if (m_CenterOnChild.centeredObject.name.Contains("3"))
            {
                m_PageIndex = 2;
                ChangeCheckBox();
            }
            else if (m_CenterOnChild.centeredObject.name.Contains("4"))
            {
                m_PageIndex = 3;
                ChangeCheckBox();
            }
        }
    }

    void LateUpdate()
    {
    }

    void FadeIn()
    {
        transform.localScale = Vector3.zero;
        CSCommonFunctionScript.LocalScaleTo(
              transform
            , Vector3.one
            , 0.75f
            , EaseType.EaseOutBounce
            , new TweenDelegate.TweenCallback(FadeInFinish)
            , 0.0f
            , true
            );
    }

    void FadeInFinish()
    {
        // Pages are activated only now, after the scale-in, and each gets a FirstUpdate message if
        // it has a receiver.
        foreach (GameObject obj in m_PageArray)
        {
            obj.SetActiveRecursively(true);
            obj.SendMessage("FirstUpdate", SendMessageOptions.DontRequireReceiver);
        }
    }

    void FadeOut()
    {
        CSCommonFunctionScript.LocalScaleTo(
              transform
            , Vector3.zero
            , 0.75f
            , EaseType.EaseInBack
            , new TweenDelegate.TweenCallback(FadeOutFinish)
            , 0.0f
            , true
            );
    }

    void FadeOutFinish()
    {
        // Destroy takes effect at the end of the frame, so the steps below still run after it.
        Destroy(this.gameObject);
        Time.timeScale = 1.0f;
        CSSaveDataScript.SaveTutorial();
        CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.END;
        CSSaveDataScript.SaveStepTutorial();
        CSPanelControllerScript.DestroyTutorialPanel();
    }

}
