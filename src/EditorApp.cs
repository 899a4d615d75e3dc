/*
 * Exposes two Broadcaster events, OnReady and OnReadyTool (which carries a Scene), while keeping
 * their MIC objects private so only this class can call Say on them. Start calls Say on the
 * OnReady MIC, and StartTool passes a scene to the OnReadyTool MIC.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditorApp {
    private Broadcaster.MIC onReadyMIC;
    private Broadcaster<UnityEngine.SceneManagement.Scene>.MIC onReadyToolMIC;

    #region Member
    public enum Types {
        Default,
    }
    public Types Type;

    public Broadcaster OnReady {
        get;
        private set;
    }

    public Broadcaster<UnityEngine.SceneManagement.Scene> OnReadyTool {
        get;
        private set;
    }
    #endregion

    /// <summary>
    /// Builds a new EditorApp on every access, so listeners added to one Default result are not
    /// shared with the next.
    /// </summary>
    public static EditorApp Default {
        get {
            return new EditorApp();
        }
    }

    public EditorApp() {
        onReadyMIC = new Broadcaster.MIC();
        onReadyToolMIC = new Broadcaster<UnityEngine.SceneManagement.Scene>.MIC();

        // The public properties are read from the MICs, so they must be assigned after the MICs
        // are created.
        OnReady = onReadyMIC.Broadcaster;
        OnReadyTool = onReadyToolMIC.Broadcaster;
    }

    public void Start() {
        onReadyMIC.Say();
    }

    public void StartTool(Scene scene) {
        onReadyToolMIC.Say(scene);
    }
}
