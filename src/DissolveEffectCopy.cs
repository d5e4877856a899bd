using UnityEngine;

/// <summary>
/// DissolveEffect with an edge colour: the overloads set "_DissolveColor" on the material, then
/// start or stop the dissolve as DissolveEffect does (its Update and K/L keys still apply).
/// </summary>
public class DissolveEffectCopy : DissolveEffect
{
    public void StartDissolve(float dissolveSpeed, Color dissolveColor)
    {
        material.SetColor("_DissolveColor", dissolveColor);
        StartDissovle(dissolveSpeed);
    }

    public void StopDissolve(float dissolveSpeed, Color dissolveColor)
    {
        material.SetColor("_DissolveColor", dissolveColor);
        StopDissovle(dissolveSpeed);
    }
}
