/*
 * On start, fires one splinter per goRotation entry, each rotated by goRotation[i] with velocity
 * directions[i]; directions needs at least as many entries as goRotation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class splitIn8 : MonoBehaviour{
    public GameObject splinter; //用于记录生成射弹
    //用于记录8个射弹的发射方向和位置
    public Vector3[] goRotation = new Vector3 [8];
    public Vector3[] directions = new Vector3 [8];
    
    void Start(){
        for(int i=0; i<goRotation.Length; i++){
            GameObject Go = Instantiate(splinter, transform.position, Quaternion.Euler(goRotation[i]));
            Go.GetComponent<Rigidbody2D>().velocity = directions[i];
        }
    }
}
