/*
 * T calls StartDissolve and Y calls StopDissolve on the assigned DissolveEffectCopy, each with
 * speed 0.7 and its own HDR color picked in the Inspector.
 */
using UnityEngine;

public class Testing_Dissolve : MonoBehaviour
{
    [SerializeField] private DissolveEffectCopy dissolveEffect;
    [ColorUsage(true,true),SerializeField] private Color startDissolveColor;
    [ColorUsage(true, true), SerializeField] private Color stopDissolveColor;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            dissolveEffect.StartDissolve(0.7f,startDissolveColor);
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            dissolveEffect.StopDissolve(0.7f,stopDissolveColor);
        }
    }
}
