/*
 * Pops up a reward message: Show fills an icon and a caption, then grows the root from half size
 * to full while fading its panel in. Hide reverses both and destroys the whole object when the
 * fade ends. The ArrayList overload is reached through SendMessage with an icon sprite name and a
 * count.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections;
using UnityEngine;

public class CSRewardNotificationScript : MonoBehaviour
{
    public UILabel m_RewardDesc;
    public UISprite m_RewardIcon;
    public Transform m_Root;
    public UIPanel m_MyPanel;
    public string m_RewardText = string.Empty;

    /// <summary>
    /// Expects param[0] to be a sprite name string and param[1] a boxed int; e.g. a localized text
    /// of Reward and a count of 5 gives "Reward x5".
    /// </summary>
    void Show(ArrayList param)
    {
        string rewardText = CSStringTableManagerScript.GetString(m_RewardText);
        m_RewardIcon.spriteName = (string)param[0];
        // Sizes the icon to its atlas sprite's inner pixel size; the two coin sprites then get 1.3
        // times that.
        m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0.0f);
        if (m_RewardIcon.spriteName.Equals("UICHCoin") || m_RewardIcon.spriteName.Equals("UICOIN"))
        {
            m_RewardIcon.transform.localScale = m_RewardIcon.transform.localScale * 1.3f;
        }
        m_RewardDesc.text = rewardText + " x" + ((int)param[1]).ToString();

        m_Root.localScale = Vector3.one * 0.5f;
        CSCommonFunctionScript.LocalScaleTo(m_Root, Vector3.one, 0.75f, EaseType.EaseOutBounce, null, 0.0f, false);

        m_MyPanel.alpha = 0.0f;
        CSCommonFunctionScript.BlendingToOne(m_MyPanel, "alpha", 0.75f, EaseType.EaseOutQuart, null, 0.0f);
    }

    void Show(string spriteName)
    {
        m_RewardIcon.spriteName = spriteName;
        m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0.0f);
        // Unlike the other overload, the text is shown as stored, with no string table lookup and
        // no count.
        m_RewardDesc.text = m_RewardText;

        m_Root.localScale = Vector3.one * 0.5f;
        CSCommonFunctionScript.LocalScaleTo(m_Root, Vector3.one, 0.5f, EaseType.EaseOutBounce, null, 0.0f, false);

        m_MyPanel.alpha = 0.0f;
        CSCommonFunctionScript.BlendingToOne(m_MyPanel, "alpha", 0.5f, EaseType.EaseOutQuart, null, 0.0f);
    }

    void Hide()
    {
        CSCommonFunctionScript.LocalScaleTo(m_Root, Vector3.one * 0.5f, 0.5f, EaseType.EaseInBack, null, 0.0f, false);
        CSCommonFunctionScript.BlendingToZero(m_MyPanel, "alpha", 0.5f, EaseType.EaseOutQuart, new TweenDelegate.TweenCallback(Finish), 0.0f);
    }

    void Finish()
    {
        Destroy(gameObject);
    }
}
