/*
 * Holds three materials that other scripts share through the singleton instance.
 */
using UnityEngine;

public class ShadersManager : MonoSingleton<ShadersManager>
{
    public Material 默认;
    public Material 受伤;
    public Material 消融;
}
