/*
 * Each frame moves dissolveAmount toward 1 while isDissolving is set and toward 0 otherwise, at
 * dissolveSpeed per second and clamped to 0..1, then writes it to the material's _DissolveAmount.
 * The K and L keys, or StartDissovle and StopDissovle, flip the flag, and the two methods also
 * replace the speed.
 */
using UnityEngine;

public class DissolveEffect : MonoBehaviour
{
    [SerializeField]    protected Material material;
    private float dissolveAmount;
    private float dissolveSpeed=1f;
    private bool isDissolving;
    public Texture tex;
    private void Update()
    {
        if (isDissolving)
        {
            // At speed 1 a full change from 0 to 1 takes one second; at 0.5 it takes two.
            dissolveAmount = Mathf.Clamp01(dissolveAmount + dissolveSpeed * Time.deltaTime);
            material.SetTexture("_MainTex",tex);
            material.SetFloat("_DissolveAmount",  dissolveAmount); 
                                                                                          
        }
        else
        {
           
            dissolveAmount = Mathf.Clamp01(dissolveAmount - dissolveSpeed * Time.deltaTime);
            material.SetFloat("_DissolveAmount", dissolveAmount);
        }

        // The keys are read after the amount is written, so a press changes the amount from the
        // next frame on.
        if (Input.GetKeyDown(KeyCode.K))
        {
            isDissolving = true;
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            isDissolving = false;
        }
    }
    public void StartDissovle(float dissolveSpeed)
    {
        isDissolving = true;
        this.dissolveSpeed = dissolveSpeed;
    }
    public void StopDissovle(float dissolveSpeed)
    {
        isDissolving = false;
        this.dissolveSpeed = dissolveSpeed;
    }
}
