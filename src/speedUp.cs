/*
 * Each physics step raises initSpeed by speedDelta times deltaTime and sets a straight-down
 * velocity of that speed.
 */
using UnityEngine;

public class speedUp : MonoBehaviour {
    public float speedDelta; //用于设置加速速率
    public float initSpeed; //用于设置初始速度
    void FixedUpdate() { //持续加速
        initSpeed += speedDelta*Time.deltaTime;
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3 (0, -initSpeed, 0);
    }
}
