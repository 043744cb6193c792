/*
 * When a PLAYER-layer collider enters the trigger, sends "SlidingFinish" to the current module.
 * This happens only when that module has a CSGamePlayModule in SLIDING play type, and no receiver
 * is required.
 */
using UnityEngine;

public class CSFinishLineScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != (int)CSGlobalDefineScript.LAYER.PLAYER)
        {
            return;
        }

        GameObject curModule = CSModuleSystemInterface.Instance.CurrentModule();
        CSGamePlayModule gpModule = curModule.GetComponent<CSGamePlayModule>();
        if (gpModule != null && gpModule.PlayType == CSGamePlayModule.PLAY_TYPE.SLIDING)
        {
            curModule.SendMessage("SlidingFinish", SendMessageOptions.DontRequireReceiver);
        }
    }
}
