/*
 * Runs a two-stage loading transition. DoAllAnimations starts a coroutine that shows the in
 * container, waits waitingTime, runs the first callback, shows the out container, waits again and
 * runs the second callback. Init must set the callbacks before DoAllAnimations; with the default
 * 0.25 s, the sequence takes 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupLoadingTransitionController : PopupBaseController
{
    #region Variables
    [SerializeField] private GameObject transitionInContainer;
    [SerializeField] private GameObject transitionOutContainer;

    /// <summary>
    /// Delay in seconds after each stage; a null callback is skipped.
    /// </summary>
    public float waitingTime = 0.25f;

    private System.Action onTransitionIn;
    private System.Action onTransitionOut;
    #endregion

    #region MAIN_METHODS

    /// <summary>
    /// Each call replaces both callbacks.
    /// </summary>
    public void Init( System.Action onTransitionIn, System.Action onTransitionOut )
    {
        this.onTransitionIn = onTransitionIn;
        this.onTransitionOut = onTransitionOut;
    }

    IEnumerator PlayAnimations()
    {

        //Show transitions
        DoTransitionInAnimation();
        yield return new WaitForSeconds( waitingTime );
        
        // Do logic change
        if( onTransitionIn != null )
        {
            onTransitionIn();
        }

        DoTransitionOutAnimation();
        yield return new WaitForSeconds( waitingTime );

        if( onTransitionOut != null )
        {
            onTransitionOut();
        }
    }
    #endregion

    #region SPECIFIC_ANIMATIONS
    public void DoTransitionInAnimation()
    {
        transitionInContainer.SetActive( true );
        transitionOutContainer.SetActive( false );
    }

    public void DoTransitionOutAnimation()
    {
        transitionInContainer.SetActive( false );
        transitionOutContainer.SetActive( true );
    }

    public void DoAllAnimations()
    {
        StartCoroutine( PlayAnimations() );
    }

    #endregion
}
