using UnityEngine;

/// <summary>
/// A named set of brush values, kept as component fields so each preset is edited in the Inspector.
/// </summary>
public class PlaygroundBrushPresetC : MonoBehaviour
{
    public string presetName = "Brush";
    public Texture2D texture;
    public float scale = 1f;
    public float distance = 10000f; //max allowed distance
    public float spacing = 0.1f; //spacing between particles
    public ParticlePlayground.BRUSHDETAILC detail;
    public bool exceedMaxStopsPaint = false; //if user reaches the max allowed number of particles, drawing will stop untill all particles fade away

}
