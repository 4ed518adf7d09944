using UnityEngine;

public class isFreezable : MonoBehaviour {

    private float currentSpeed;
    private Color currentColor;

    void OnTriggerEnter2D(Collider2D collision) {
        freezingShot freezeShot = collision.GetComponent<freezingShot>();

        if (freezeShot) {
            // The current values are captured on every freezing hit, so a second hit while frozen
            // saves the frozen speed and colour and later restores those instead.
            getCurrentValues();
            setFreezeValues(freezeShot);
            Invoke("restoreSpeed", freezeShot.getFreezeTime());
        }
    }

    void getCurrentValues() {
        currentSpeed = gameObject.GetComponent<horizontalMove>().speed;
        currentColor = gameObject.GetComponent<SpriteRenderer>().color;
    }

    void setFreezeValues(freezingShot freezeShot) {
        gameObject.GetComponent<horizontalMove>().speed = freezeShot.getFreezeSpeed();
        gameObject.GetComponent<SpriteRenderer>().color = freezeShot.getFreezeColor();
    }

    void restoreSpeed() {
        gameObject.GetComponent<horizontalMove>().speed = currentSpeed;
        gameObject.GetComponent<SpriteRenderer>().color = currentColor;
    }
}
