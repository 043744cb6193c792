/*
 * Hands this object's UIAnchor the camera tagged UICamera, found once and cached in a static field
 * shared by all instances.
 */
using UnityEngine;

public class CSAnchorScript : MonoBehaviour {

    protected static Camera m_UICamera = null;

    void Start()
    {
        if ( m_UICamera == null )
        {
            m_UICamera = GameObject.FindGameObjectWithTag("UICamera").camera;
        }

        UIAnchor    anchor = GetComponent<UIAnchor>();
        anchor.uiCamera    = m_UICamera;
    }
}
