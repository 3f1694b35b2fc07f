/*
 * Keeps a list of tweeners and can hold them in a waiting state until a condition clears.
 * SetWaitFunc flags the manager and every listed tweener as waiting. Each Update then polls the
 * condition, and once it is null or returns false, clears the flags and runs the start callback
 * once. Other methods query, disable or destroy the listed tweeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CUITweenerManager : MonoBehaviour {
    bool            waiting;
    Func<bool>      waitFunc;
    System.Action   startFunc;

    public List<UITweener> tweenerList = new List<UITweener>();

    private void Awake() {
        this.waiting = false;
        this.waitFunc = null;
        this.startFunc = null;
        this.tweenerList.Clear();
    }

    private void Update() {
        CUIUtl.AutoDelete(this.tweenerList);

        if (false == this.waiting) {
            return;
        }

        // A null condition ends the wait on the next frame.
        if (null == this.waitFunc) {
            Wait(false);

            if (null != this.startFunc) {
                this.startFunc();
            }

            return;
        }

        if (false == this.waitFunc()) {
            // Flags are cleared before the callback runs, so the callback can call SetWaitFunc
            // again to chain another wait.
            Wait(false);

            if (null != this.startFunc) {
                this.startFunc();
            }

            return;
        }
    }

    /// <summary>
    /// SetWaitFunc
    /// </summary>
    public void SetWaitFunc(Func<bool> waitFunc, System.Action startFunc) {
        this.Wait(true);

        this.waitFunc = waitFunc;
        this.startFunc = startFunc;
    }

    /// <summary>
    /// Wait
    /// </summary>
    private void Wait(bool on) {
        this.waiting = on;

        // Only tweeners in the list at this moment get the flag.
        foreach (var tw in this.tweenerList) {
            tw.waiting = on;
        }
    }

    /// <summary>
    /// IsEnable
    /// </summary>
    public bool IsEnable() {
        if (0 < this.tweenerList.Count) {
            foreach (var tw in this.tweenerList) {
                if (true == tw.enabled) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Destroy
    /// </summary>
    public void Destroy() {
        foreach (var tw in this.tweenerList) {
            DestroyImmediate(tw);
        }

        this.tweenerList.Clear();
    }

    /// <summary>
    /// SetDisable
    /// </summary>
    public void SetDisable() {
        if (0 < this.tweenerList.Count) {
            foreach (var tw in this.tweenerList) {
                tw.enabled = false;
            }
        }
    }
}
