/*
 * Each frame the pointer is over this collider, shifts panel by delta: down when scrollUp is set,
 * otherwise up when scrollDown is set.
 */
using UnityEngine;

public class upgradeScroll : MonoBehaviour {
    public float minY;
    public float maxY;
    public float delta;                 // e.g.-> 0-0.02-0.5-0.06-0.1 (decreasing speed)
    public bool scrollUp;
    public bool scrollDown;

    public GameObject panel;

    private void OnMouseOver() {
        if(scrollUp) {
            // The bound is checked before the step, so the panel can pass minY by up to delta.
            if(panel.transform.position.y >= minY) {
                panel.transform.position = new Vector2(panel.transform.position.x, panel.transform.position.y - delta);
            }
        } else if(scrollDown) {
            if(panel.transform.position.y <= maxY) {
                panel.transform.position = new Vector2(panel.transform.position.x, panel.transform.position.y + delta);
            }
        }
        
    }

}
