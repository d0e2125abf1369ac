/*
 * Marks its position with a red editor sphere and starts GameManager recording when a
 * Football-tagged collider enters its trigger.
 */
using UnityEngine;

public class CameraPos: MonoBehaviour
{

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 5);
    }
    void OnTriggerEnter(Collider Other)
    {
        //通过Tag来判断是否是足球
        if (Other.tag.Equals("Football"))
        {
            GameManager.Instance.StartRec();
        }
    }
}
