/*
 * Caches the player, audio, store and ad components from its own object into static fields on
 * awake, and other scripts reach them through Game. LoadScene loads a scene by the Scene member's
 * name.
 */
using System;
using BrideRia;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : BrideRia.Game {
    public enum Model {
        Drop,
        Pop
    }
    /// <summary>
    /// Current play mode. MTPlayer reads it to choose which best score to compare and report.
    /// </summary>
    public static Model model = Model.Drop;
    public static MTPlayer player;
    public static MTAudioManager audioManager;
    public static StoreManager storeManager;
    public static ADManager adManager;

    public override void OnAwake()
    {
        base.OnAwake();
        player = gameObject.GetComponent<MTPlayer>();
        audioManager = gameObject.GetComponent<MTAudioManager>();
        storeManager = gameObject.GetComponent<StoreManager>();
        adManager = gameObject.GetComponent<ADManager>();
    }

    public static void LoadScene(Scene scene)
    {
        SceneManager.LoadScene(System.Enum.GetName(typeof(Scene), scene));
    }
}
