/*
 * Turns on upgVisual when special upgrade upgID is owned. Each time it touches an Enemy, it spawns
 * gluedSpark parented to that enemy so the spark moves with it.
 */
using UnityEngine;

public class sparkShot : MonoBehaviour
{
    public GameObject gluedSpark;
    public GameObject upgVisual;
    public bool upgraded;
    public int upgID;

    private WpnDataManager wpnDataManager;

    // Start is called before the first frame update
    void Start()
    {
        wpnDataManager = FindObjectOfType<WpnDataManager>();

        upgraded = wpnDataManager.spcUpgrades[upgID];

        if (upgraded)
            upgVisual.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Enemy>())
        {
            GameObject newGluedSpark = Instantiate(gluedSpark, this.transform.position, Quaternion.identity);
            newGluedSpark.transform.parent = collision.gameObject.transform;
            // Sorting order 1 draws the spark above renderers at order 0 in the same sorting
            // layer.
            newGluedSpark.GetComponent<Renderer>().sortingOrder = 1;
        }
    }
}
