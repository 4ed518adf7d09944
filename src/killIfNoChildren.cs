/*
 * Checks every frame and destroys this object once all its children are gone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class killIfNoChildren : MonoBehaviour{
    void Update(){ //用于检测子对象是否存在，不存在时销毁自身
        if(transform.childCount == 0){
            Destroy(gameObject);
        }
    }
}
