/*
 * Exposes two broadcasters while keeping their triggering private: each MIC supplies the public
 * Broadcaster, and Start or StartTool call Say on the matching MIC, the latter passing a Scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditorApp
{	
	private Broadcaster.MIC onReadyMIC;
	public Broadcaster OnReady { get; private set; }

	private Broadcaster<Scene>.MIC onReadyToolMIC;
	public Broadcaster<Scene> OnReadyTool { get; private set; }


	public EditorApp()
	{
		this.onReadyMIC = new Broadcaster.MIC();
		this.onReadyToolMIC = new Broadcaster<Scene>.MIC();
		this.OnReady = this.onReadyMIC.Broadcaster;
		this.OnReadyTool = this.onReadyToolMIC.Broadcaster;
	}

	/// <summary>
	/// Each read constructs a new instance, so nothing is shared between callers.
	/// </summary>
	public static EditorApp Default
	{ get { return new EditorApp(); } }

	public enum Types
	{ Default = 0, }
	public	Types	Type;


	public void Start()
	{
		this.onReadyMIC.Say();
	}

	public void StartTool(Scene scene)
	{
		this.onReadyToolMIC.Say(scene);
	}
}
