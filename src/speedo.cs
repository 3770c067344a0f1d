using UnityEngine;

/// <summary>
/// Speedometer on SpeedoMeter: Player sets speed every frame and the GUIText shows it rounded.
/// </summary>
public class speedo : MonoBehaviour
{
    public float speed;
    public GUIText guiT;

    private void Update()
    {
        this.guiT.text = Mathf.RoundToInt(this.speed).ToString();
    }
}
