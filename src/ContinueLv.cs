/*
 * Starts a level from menu input. It reads a gold goal from a text field and raises it to at least
 * 5000. It maps the difficulty slider to a value stored in StartLv.GeneratomEnemy, stores the goal
 * in StartLv.GoldQuest, then unpauses and loads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ContinueLv : MonoBehaviour
{
    [SerializeField]
    private Text _inputTask;
    [SerializeField]
    private Slider _difficulty;

    private int _goldQuest;

    private float _generatomEnemy;




    public void StartNewLv(int _Lv)
    {
        if (_inputTask != null)
        {
            // A failed parse sets the goal to 0, which the floor below turns into 5000; with no
            // field assigned, the previous value is kept.
            int.TryParse(_inputTask.text, out _goldQuest);
        }
        if (_goldQuest < 5000)
        {
            _goldQuest = 5000;
        }
        Debug.Log(_goldQuest);

        // Slider value 0 gives 10, 1 gives 2 and 0.5 gives 6.
        _generatomEnemy = Mathf.Lerp(10f, 2f, _difficulty.value);

        StartLv.GoldQuest = _goldQuest;
        StartLv.GeneratomEnemy = _generatomEnemy;

        StartLv.Instance.LoadSettingsLv();

        Pauser.Instance.UnPause();
        SceneManager.LoadScene(_Lv);
    }



}
