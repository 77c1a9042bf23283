/*
 * Drives a main menu button. Hovering sets the "On" bool on the button's Animator, and leaving
 * clears it. Exit quits the application. StartScene unpauses through the Pauser singleton and then
 * loads a scene by build index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonMainMenu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Button button;

    private Animator _animButton;

    // Start is called before the first frame update
    void Start()
    {

        // The Animator must be on this same object; if it is missing, _animButton stays null and
        // both pointer handlers throw.
        _animButton = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        _animButton.SetBool("On", true);

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _animButton.SetBool("On", false);
    }





    public void Exit()
    {
        Application.Quit();
    }

    public void StartScene(int lv)
    {
        Pauser.Instance.UnPause();
        SceneManager.LoadScene(lv);
    }

}
