/*
 * Plays the loading transition: OnEnable initialises the transition controller with two callbacks
 * that do nothing, Start plays the in animation, and DoTransitionOutAnimation plays the out
 * animation when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingAnimationController : MonoBehaviour
{
    [SerializeField]
    private PopupLoadingTransitionController transitionController;

    private void OnEnable()
    {
        System.Action onOut = () =>
        {
           //Nothing to set
        };

        System.Action onFinalOutAnimation = () =>
        {
           // Nothing to set
        };

        // Init runs from OnEnable, so it has run before Start plays the in animation.
        transitionController.Init(onOut, onFinalOutAnimation);
    }

    private void Start()
    {
        transitionController.DoTransitionInAnimation();

    }

    public void DoTransitionOutAnimation()
    {
        transitionController.DoTransitionOutAnimation();
    }
}
