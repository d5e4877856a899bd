/*
 * Floating damage label: Awake finds the Text, Start aims 0.8 units above the spawn point, and
 * Update eases toward that point and destroys the object once within 0.2.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntityHurmNumber : MonoBehaviour
{
    private Text wordText;
    private Vector2 targetPosition;
    private void Awake()
    {
        wordText = transform.GetComponent<Text>();
    }
    private void Start()
    {
        targetPosition = transform.position + new Vector3(0,0.8f,0);
    }
    public void InitHarmNumber(int number)
    {
        wordText.text = number.ToString();
    }
    private void DestroySelf()
    {
        Destroy(gameObject);
    }

    private void Update()
    {
        // An empty label stays where it is and is never destroyed.
        if(wordText.text.Length>0)
        {
            // Each frame covers a deltaTime fraction of the remaining gap, so it slows down near
            // the target; the 0.2 cutoff ends it before it stalls.
            transform.position = Vector2.Lerp(transform.position, targetPosition, Time.deltaTime);
            if(Vector3.Distance(transform.position,targetPosition)<=0.2f)
            {
                DestroySelf();
            }
        }
    }
}
