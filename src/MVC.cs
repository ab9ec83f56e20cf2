using UnityEngine;

/// <summary>
/// Reaches the model, view and controller of the actor that this object belongs to: found on it or
/// on its parents.
/// </summary>
public class MVC<M, V, C> : MonoBehaviour where M : MonoBehaviour where V : MonoBehaviour where C : MonoBehaviour {
    M _model;
    V _view;
    C _controller;

    public M model {
        get { return _model ?? (_model = GetComponentInParent<M>()); }
    }

    public V view {
        get { return _view ?? (_view = GetComponentInParent<V>()); }
    }

    public C controller {
        get { return _controller ?? (_controller = GetComponentInParent<C>()); }
    }
}
