using UnityEngine;

/// <summary>
/// The start: starts the engine's scene and runs a frame.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Engine.StartScene();
        Engine.Frame();
        return 0;
    }
}
