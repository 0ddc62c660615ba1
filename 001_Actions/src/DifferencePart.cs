/*
 * Linked clickable pair: Start makes the partner point back here if it has no link, and a click
 * destroys both, calling DifferenceGame.Finish when they were the last pair.
 */
using UnityEngine;

public class DifferencePart : MonoBehaviour
{
    public GameObject partConnected;

    private void Start()
    {
        if (partConnected != null && partConnected.GetComponent<DifferencePart>().partConnected == null)
            partConnected.GetComponent<DifferencePart>().partConnected = gameObject;
    }

    private void OnMouseDown()
    {
        var isWin = false;

        // Counted before any Destroy, so 2 means only this pair remains.
        if (FindObjectsOfType(typeof (DifferencePart)).Length == 2)
            isWin = true;

        if (partConnected)
            Destroy(partConnected);

        Destroy(gameObject);

        if (isWin)
            (FindObjectOfType(typeof (DifferenceGame)) as DifferenceGame).Finish();
    }
}
