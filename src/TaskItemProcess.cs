/*
 * Holds three Text references that show a task row's id, current amount and target.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ÈÎÎñ½ø¶È½±Àø²¿·Ö
/// </summary>
public class TaskItemProcess : MonoBehaviour
{
    [Tooltip("ÈÎÎñid")]
    public Text id;
    [Tooltip("ÕýÔÚÍê³É")]
    public Text now;
    [Tooltip("Ä¿±ê¡¢³ÉÊìÖµ")]
    public Text target;
}
