using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 受击时出现瘀伤
/// </summary>
public class BruiseShow : MonoBehaviour
{
    // Start is called before the first frame update
    private bool isShow;
    void Start()
    {
        
    }

    IEnumerator ShowColling()
    {
        yield return new WaitForSeconds(1f);
        // Cleared before deactivating so the next activation starts a new timer.
        isShow = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// On every activation the object hides itself one second later; isShow keeps a second timer
    /// from starting.
    /// </summary>
    void Update()
    {
        if(!isShow)
        {
            StartCoroutine(ShowColling());
            isShow = true;
        }
    }

    private void OnDisable()
    {
        // Hidden before its timer ran out, it starts a new one when shown again.
        isShow = false;
    }

}
