using UnityEngine;

public class isFreezable : MonoBehaviour {

    private float currentSpeed;
    private Color currentColor;

    void OnTriggerEnter2D(Collider2D collision) {
        freezingShot freezeShot = collision.GetComponent<freezingShot>();

        if (freezeShot) {
            // The values are captured only when not frozen already, so a second hit while frozen
            // keeps the speed and colour from before the first.
            if (!IsInvoking("restoreSpeed")) getCurrentValues();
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
