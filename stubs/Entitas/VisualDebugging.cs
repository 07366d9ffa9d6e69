// Stand-in for the Entitas ECS runtime (visual debugging: DebugSystems and ContextObserver, as the repo's behaviours use them).
using UnityEngine;

namespace Entitas.Unity.VisualDebugging;

public class DebugSystems : Systems {

    public string name { get; private set; }

    public DebugSystems(string name) {
        this.name = name;
    }
}

// Shows a context as a scene object whose name follows the context's ToString.
public class ContextObserver {

    public Context context { get; private set; }
    public GameObject gameObject { get; private set; }

    public ContextObserver(Context context) {
        this.context = context;
        gameObject = new GameObject();
        gameObject.AddComponent<ContextObserverBehaviour>().Init(this);
    }

    public void Deactivate() {
        gameObject = null;
    }

    public override string ToString() {
        return context.ToString();
    }
}
