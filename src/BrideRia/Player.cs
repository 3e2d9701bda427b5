/*
 * Stores the player's fields as JSON under one ObscuredPrefs key. OnStart overwrites them from the
 * stored JSON, and changes persist only when Save is called.
 */
namespace BrideRia {
  using System;
  using UnityEngine;
  using UnityEngine.Serialization;

  [Serializable]
  public class Player : MonoBehaviour {
    private const string KeyPlayer = "CPKeyPlayer";
    public int coins;

    public override void OnStart() {
      base.OnStart();
      var json = ObscuredPrefs.GetString(KeyPlayer, string.Empty);
      JsonUtility.FromJsonOverwrite(json, this);
    }

    public string ToJson() {
      return JsonUtility.ToJson(this);
    }

    public void Save() {
      ObscuredPrefs.SetString(KeyPlayer, ToJson());
    }
  }
}
