using UnityEngine;

/// <summary>
/// Brings the customers of a stage to the seats, one per wave.
/// </summary>
public class CustomerManager : MonoBehaviour
{
    public static CustomerManager Instance;

    /// <summary>
    /// Counts the customers of the stage so far; the first one of stage 1 gets the tutorial order.
    /// </summary>
    public static int _customerId;
    public int _maxWave;
    public int _wave;

    void Awake()
    {
        Instance = this;
    }
}
