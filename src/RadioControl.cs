using UnityEngine;

/// <summary>
/// Counts the items collected from the net and the time since the last one.
/// </summary>
public class RadioControl : MonoBehaviour
{
    public int itemsCollected;
    public float radioTime;

    void Update()
    {
        radioTime += Time.deltaTime;
    }

    public void ResetRadioTime()
    {
        radioTime = 0f;
    }
}
