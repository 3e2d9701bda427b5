/*
 * Behaviour makes Unity's Awake, Start and Update virtual. MonoBehaviour seals them and forwards
 * each to OnAwake, OnStart or OnUpdate, so subclasses in this namespace, where MonoBehaviour
 * resolves to this class, override those instead.
 */
namespace BrideRia {
  using UnityEngine;

  public class Behaviour : UnityEngine.MonoBehaviour {
    public virtual void Awake() { }
    public virtual void Start() { }
    public virtual void Update() { }
  }

  public class MonoBehaviour : Behaviour {
    public virtual void OnAwake() { }
    public virtual void OnStart() { }
    public virtual void OnUpdate() { }

    public sealed override void Awake() {
      this.OnAwake();
    }

    public sealed override void Start() {
      this.OnStart();
    }

    public sealed override void Update() {
      this.OnUpdate();
    }

    public void DestroyGameObject() {
      GameObject.Destroy(this.gameObject);
    }
  }
}
