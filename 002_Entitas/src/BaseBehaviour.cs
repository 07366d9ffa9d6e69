/*
 * Base for view behaviours. Awake caches the ViewController and EntityLink on the same object.
 * While the object is enabled, each OnInit the view controller raises runs the subclass's Init.
 * Subclasses that override Awake must call base.Awake, or OnEnable finds no view controller.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public abstract class BaseBehaviour : MonoBehaviour
{
    protected EntityLink _link;
    protected ViewController _viewController;

    public virtual void Awake()
    {
        _viewController = GetComponent<ViewController>();
        _link = GetComponent<EntityLink>();
    }

    public virtual void OnEnable() {
        _viewController.OnInit += Init;
    }

    public virtual void OnDisable() {
        _viewController.OnInit -= Init;
    }

    public abstract void Init();
}
