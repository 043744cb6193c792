/*
 * Slides the task panel in from x = -1500 to its parent's origin and back out again, destroying
 * itself when the slide out ends.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class CSTaskControlScript : MonoBehaviour 
{
    public UILabel m_Title;

    void Start()
    {
        // The title starts hidden, and the panel starts at x = -1500, the same spot FadeIn resets
        // to before moving.
        m_Title.gameObject.SetActiveRecursively(false);
        transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
    }

    void FadeIn()
    {
        transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
        CSCommonFunctionScript.LocalMoveTo(transform, Vector3.zero, 0.75f, EaseType.EaseInOutQuad, null, 0.0f);
    }
    /// <summary>
    /// Closed by the back button (CSPanelControllerScript.HideSubPanel); at TASK_COLSE the tutorial
    /// moves on to the tutorial theme.
    /// </summary>
    void FadeOut()
    {
        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TASK_COLSE)
        {
            CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME2;
            CSTutorialStepScript.ChangeStep(true);
        }
        // The tutorial step changes before the slide starts; the object only goes away in
        // FadeOutFinish, once the 0.5 second move ends.
        CSCommonFunctionScript.LocalMoveTo(
              transform
            , new Vector3(-1500.0f, 0.0f, 0.0f)
            , 0.5f
            , EaseType.EaseInBack
            , new TweenDelegate.TweenCallback(FadeOutFinish)
            , 0.0f
            );
    }

    void FadeOutFinish()
    {
        Destroy(gameObject);
    }
}
