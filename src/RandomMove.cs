/*
 * Wanders the object's local position between random targets in a screen-sized area around its
 * parent's origin.
 */
using UnityEngine;


public class RandomMove : MonoBehaviour
{
    private Vector3 targetPos = Vector3.zero;
    private Vector3 targetScale = Vector3.one;

    void Update()
    {
        if (Vector3.Distance(targetPos, transform.localPosition) < 10)
        {
            targetPos = new Vector3(Random.Range(-Screen.width / 2, Screen.width / 2), Random.Range(-Screen.height / 2, Screen.height / 2), Random.Range(-10, 10));
            float vct = Random.Range(1.0f, 3.0f);
            targetScale = new Vector3(vct, vct, 0);
        }
        else
        {
            // Moving a deltaTime fraction of the remaining gap each frame makes the object slow
            // down as it nears the target.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, Time.deltaTime);
        }
    }
}
