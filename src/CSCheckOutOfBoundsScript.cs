/*
 * Detects the sliding player leaving the track and fails the run. Once Enable arms it, LateUpdate
 * measures the ground distance each frame and uses it to drive the water spark. It also times how
 * long the player is neither rising nor near or approaching ground. Past 1.6 s it calls Fail on
 * the sibling CSSlidingScript, then either shows the HUD fail and freezes time or fades to a
 * reload of the gameplay module.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSCheckOutOfBoundsScript : MonoBehaviour
{
    CSSlidingScript m_sliding = null;

    private float m_lastY = 0.0f;
    private float m_lastDistance = 0.0f;
    private float m_outOfBoundsTime = 0.0f;
    private bool m_start = false;

    private void Start()
    {
        m_sliding = GetComponent<CSSlidingScript>();
    }

    private void LateUpdate()
    {
        if (!m_start)
        {
            return;
        }

        float distance = CheckDistanceToGround();
        m_sliding.EnableWaterSpark(distance < 1);

        // The timer resets if the player rose since last frame, the ground is under 5 units away,
        // or the ground is under 10 units and closer than last frame. Falling with ground 20 units
        // below resets nothing, and neither does no ground hit (Infinity), so about 1.6 s of
        // either fails.
        if (transform.position.y > m_lastY 
            || distance < 5 
            || (distance < 10 && (distance < m_lastDistance)))
        {
            m_outOfBoundsTime = 0.0f;
        }
        else
        {
            m_outOfBoundsTime += Time.deltaTime;
        }

        m_lastDistance = distance;
        m_lastY = transform.position.y;

        if (m_outOfBoundsTime > 1.6f)
        {
            // Clearing m_start makes the failure fire once, until Enable is called again.
            m_start = false;
            m_outOfBoundsTime = 0.0f;
            m_sliding.Fail();

            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
            {
                StartCoroutine(WaitFail());
            }
            else
            {
                CSFadeUIScript.Instance.SetActiveRecursively(true);
                CSFadeUIScript.CallFadeIn(FinishForRetry, 1.0f);
                CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.FAILL);
            }
        }
    }

    IEnumerator WaitFail()
    {
        CSHUDScript.EnableFail(true);

        yield return new WaitForSeconds(1.0f);

        Time.timeScale = 0;
    }

    private void FinishForRetry()
    {
        CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
        CSFadeUIScript.DestroyFadeInAction(FinishForRetry);
        CSFadeUIScript.CallFadeOut(null, 1.0f);
    }

    /// <summary>
    /// Rays start 0.5 above the centre, 0.1 to each side and 1 ahead, and hit only the ground
    /// layer. A hit under 2 units returns at once; otherwise the nearest hit is returned, or
    /// Infinity when no ray hits.
    /// </summary>
    private float CheckDistanceToGround()
    {
        RaycastHit hitInfo;

        float distance = Mathf.Infinity;

        Vector3 down = -Vector3.up;
        
        Vector3[] checkPoints = 
        {
            transform.position + new Vector3(0, 0.5f, 0),
            transform.position + transform.right * 0.1f + new Vector3(0, 0.5f, 0),
            transform.position + transform.right * -0.1f + new Vector3(0, 0.5f, 0),
            transform.position + transform.forward * 1.0f + new Vector3(0, 0.5f, 0)
        };

        foreach (var point in checkPoints)
        {
            if (Physics.Raycast(point, down, out hitInfo, Mathf.Infinity, 1 << (int)CSGlobalDefineScript.LAYER.GROUND))
            {
                if (hitInfo.distance < 2.0f)
                {
                    return hitInfo.distance;
                }
                
                if (distance > hitInfo.distance)
                {
                    distance = hitInfo.distance;
                }
            }
        }

        return distance;
    }

    public void Enable()
    {
        m_start = true;
        // Zeroing m_lastDistance keeps the first checked frame from counting as approaching
        // ground.
        m_lastDistance = 0.0f;
        m_outOfBoundsTime = 0.0f;
        m_lastY = transform.position.y;
    }

    public void Disable()
    {
        m_start = false;
        m_lastDistance = 0.0f;
        m_outOfBoundsTime = 0.0f;
        m_lastY = transform.position.y;
    }
}
