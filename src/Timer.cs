/// <summary>
/// Counts a time down toward zero. Callers Start it with a number of seconds and feed frame time to
/// RemoveTime; at zero or below it is finished and stops decreasing until restarted.
/// </summary>
public class Timer
{
    private float _currentTime;

    public bool IsFinished => _currentTime <= 0f;
    public Timer(float startTime)
    {
        Start(startTime);
    }

    public void Start(float startTime)
    {
        _currentTime = startTime;
    }

    public void RemoveTime(float deltaTime)
    {
        if (_currentTime <= 0f)
        {
            return;
        }
        _currentTime -= deltaTime;
    }

    public void EndTime()
    {
        _currentTime = 0;
    }


}
