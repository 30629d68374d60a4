using UnityEngine;

public class GameTester : MonoBehaviour
{
    public ProcessorInput inputPoint;

    public ParticleData testChunk;

    /// <summary>
    /// The inspector button calls Test by name, so renaming Test breaks the button.
    /// </summary>
    [InspectorButton("Test")]
    public bool test;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Empty for now.
    /// </summary>
    void Test()
    {
    }
}
