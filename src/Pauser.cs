using UnityEngine;

/// <summary>
/// Stops and restarts game time through Time.timeScale.
/// </summary>
public class Pauser : SingletonBase<Pauser>
{
    public void StopTime()
    {
        Time.timeScale = 0;
    }

    public void UnPause()
    {
        Time.timeScale = 1;
    }
}
