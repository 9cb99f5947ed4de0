/*
 * Keeps a name label pinned over a world target by projecting the target's position through the
 * main camera each physics step. Each SetTarget shows the label for three seconds, restarting the
 * timer. The label hides early if the target is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnScreenFishIndicator : MonoBehaviour {
    public Text fishNameText;
    Transform target;
    /// <summary>
    /// When the target is gone or was never set, the label switches itself off.
    /// </summary>
    void FixedUpdate()
    {
        if (target)
        {
            transform.position = Camera.main.WorldToScreenPoint(target.position);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    public void SetTarget(Transform tar)
    {
        target = tar;
        // The target must carry a BreakableObject component, because its fishName fills the label.
        fishNameText.text = target.GetComponent<BreakableObject>().fishName;
        gameObject.SetActive(true);
        // Cancelling first makes repeated calls restart the three-second window instead of
        // stacking timers.
        CancelInvoke("DisableGameObj");
        Invoke("DisableGameObj", 3f);
    }
    void DisableGameObj()
    {
        CancelInvoke("DisableGameObj");
        gameObject.SetActive(false);
    }
}
