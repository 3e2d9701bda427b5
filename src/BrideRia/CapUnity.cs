/*
 * Helpers find a named child GameObject or its component and clone an object under a parent. AD
 * wraps Unity Ads readiness and rewarded-ad display behind one callback.
 */
namespace BrideRia {
  using System;
  using UnityEngine;
  using UnityEngine.Advertisements;

  public static class CapUnityExtension {
    public static GameObject FindChild(this GameObject go, string name) {
      Transform transform = go.transform.Find(name);
      // Transform.Find searches direct children, or follows a slash path; a miss yields null.
      return transform == null ? null : transform.gameObject;
    }

    public static T GetComponentOnChild<T>(this GameObject go, string name)
      where T : class {
      var child = FindChild(go,name);
      if(child == null)
        return null;

      return child.GetComponent<T>();
    }

    public static GameObject DuplicateOn(this GameObject go, GameObject parent)
    {
      GameObject obj = GameObject.Instantiate(go);
      // The clone is activated even if the source is inactive, so hidden templates can be cloned.
      obj.SetActive(true);
      if(parent != null){
        obj.transform.SetParent(parent.transform);
      }

      return obj;
    }
  }

  public class AD {
    public static bool IsReady {
      get {
        if(Application.isEditor)
          return true;
        
        return Advertisement.IsReady();
      }
    }

    //hidden:跳过 finish:看满
    public static void showAwardAD(Action<ShowResult> callback) {
      if (!Advertisement.IsReady()) {
        Debug.Log("AD not ready");
        // When no ad is ready, the callback still runs, synchronously, with Failed.
        callback(ShowResult.Failed); //广告没有准备好也回调，正常进行，不妨碍体验
        return;
      }

      var options = new ShowOptions { resultCallback = callback };
      Advertisement.Show(null,options);
    }
  }
}
