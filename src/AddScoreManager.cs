/*
 * Spawns a floating score prefab at a world position, chosen by the number of points awarded.
 * Awake stores the instance in the static m_Instance, so callers reach it through that field; this
 * must happen before the first call. Each spawned prefab is kept in the score field until the next
 * spawn replaces it.
 */
using UnityEngine;

public class AddScoreManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so a second instance in the scene would overwrite the first.
    /// </summary>
    public static AddScoreManager m_Instance;
    public GameObject add_5;
    public GameObject add_10;
    public GameObject add_20;
    public GameObject add_30;
    public GameObject add_40;
    public GameObject add_50;
    public GameObject add_100;
    GameObject score;

    void Awake()
    {
        m_Instance = this;
    }

    public void AddScore(int score, Vector3 position)
    {
        // Only the values 5, 10, 20, 30, 40, 50 and 100 have a prefab. Any other value, such as
        // 15, falls to default and spawns nothing.
        switch (score)
        {
            case 5:
                this.score = Instantiate(add_5, position, Quaternion.identity) as GameObject;
                break;
            case 10:
                this.score = Instantiate(add_10, position, Quaternion.identity) as GameObject;
                break;
            case 20:
                this.score = Instantiate(add_20, position, Quaternion.identity) as GameObject;
                break;
            case 30:
                this.score = Instantiate(add_30, position, Quaternion.identity) as GameObject;
                break;
            case 40:
                this.score = Instantiate(add_40, position, Quaternion.identity) as GameObject;
                break;
            case 50:
                this.score = Instantiate(add_50, position, Quaternion.identity) as GameObject;
                break;
            case 100:
                this.score = Instantiate(add_100, position, Quaternion.identity) as GameObject;
                break;
            default:
                break;
        }
    }
}
