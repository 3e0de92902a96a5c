using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;
using PrineRex.Utils.Extensions;

/// <summary>
/// Singleton that owns the editor grid and the level currently being edited. It also publishes
/// keyboard state through static fields that EditorTile reads on each click. Start creates the view
/// and subscribes to level generation. Create snapshots the grid into currentLoadedLevel, and Save
/// and Play build on that snapshot. Load and OnLevelGenerated push a model back into the grid.
/// GetCurrentLoadedLevel lets other code read the snapshot while the instance exists, including
/// after Play carries it into the Gameplay scene.
/// </summary>
public class LevelEditorController : ProtectedSingleton<LevelEditorController>
{
    public const string LEVEL_DIR = "Assets/_LaserMaster/Resources/CustomLevels/";

    [HideInInspector]
    public string levelName = String.Empty;
    [HideInInspector]
    public int levelID;
    [HideInInspector]
    public SerializedLevelModel currentLoadedLevel;
    /// <summary>
    /// Set while LeftControl is held. Tiles use it to switch clicks from type changes to rotation
    /// or linking.
    /// </summary>
    public static bool ctrlPressed;
    /// <summary>
    /// Set while a digit key 1 to 5 is down. Tiles then make a left-clicked cell a Source using the
    /// value below.
    /// </summary>
    public static bool valuePressed;
    public static int value;
    [HideInInspector]
    public bool playMode;
    private bool rotationMode;
    [HideInInspector]
    public static bool recordRotation;

    [SerializeField] private EditorLevelView editorLevelViewPrefab;
    public Point2D size;
    private EditorLevelView editorLevelView;

    public static bool initialized;

    /// <summary>
    /// The setter forwards the mode to every tile, once the view exists, so their displayed
    /// rotation updates at once.
    /// </summary>
    public bool RotationMode
    {
        get
        {
            return rotationMode;
        }
        set
        {
            rotationMode = value;
            if (editorLevelView != null)
            {
                editorLevelView.SetRotationMode(rotationMode);
            }
        }
    }

    public UnityEngine.Events.UnityAction WantRepaint;

    public void ResetRotation()
    {
        editorLevelView.ResetRotation();
    }

    public void RandomRotation()
    {
        editorLevelView.RandomRotation();
    }

    /// <summary>
    /// The view is created here and not in Awake, so the methods below that use editorLevelView
    /// assume Start has already run.
    /// </summary>
    private void Start()
    {
        editorLevelView = GameObject.Instantiate(editorLevelViewPrefab);
        editorLevelView.Initialize(size);

        LevelGeneratorWrapper.LevelGenerationComplete += OnLevelGenerated;
        initialized = true;
    }

    private void Create()
    {
        this.currentLoadedLevel = editorLevelView.CreateLevel();
    }

    /// <summary>
    /// Returns null before Start or after OnDestroy, when initialized is false.
    /// </summary>
    public static SerializedLevelModel GetCurrentLoadedLevel()
    {
		if(!initialized)
		{
			return null;
		}
		return instance.currentLoadedLevel;
    }

    /// <summary>
    /// Seeds the generator with the whole seconds elapsed since a fixed reference time. The grid is
    /// cleared immediately, and the result arrives later through OnLevelGenerated.
    /// </summary>
    public void GenerateLevel()
    {
        TimeSpan tspan = DateTime.Now - new DateTime(2018, 1, 1);
        double seconds = tspan.TotalSeconds;
        Clear();
        LevelGeneratorWrapper.GenerateLevel((int)seconds, 0);
    }

    public void OnLevelGenerated(LevelModel levelModel, int seed)
    {
        // The generated level is serialized to the same model type the editor saves, so Load can
        // handle it.
        currentLoadedLevel = LevelFactory.SerializeLevelModel(levelModel);
        Load();
    }

    public void Clear()
    {
        editorLevelView.Clear();
    }

    /// <summary>
    /// Snapshots the grid, then keeps this object alive across the scene change so
    /// GetCurrentLoadedLevel still works in the Gameplay scene.
    /// </summary>
    public void Play()
    {
        playMode = true;
        Create();

        if (currentLoadedLevel == null)
        {
            Debug.LogError("No level specified.");
        }

        DontDestroyOnLoad(gameObject);
        SceneManager.LoadScene("Gameplay");
    }

    private void Update()
    {
        // When several digits go down in the same frame, the later checks overwrite value, so the
        // highest digit wins.
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Alpha5))
        {
            valuePressed = true;
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                value = 1;
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                value = 2;
            }

            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                value = 3;
            }

            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                value = 4;
            }

            if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                value = 5;
            }
        }
        else if (Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Alpha2) || Input.GetKeyUp(KeyCode.Alpha3) || Input.GetKeyUp(KeyCode.Alpha4) || Input.GetKeyUp(KeyCode.Alpha5))
        {
            // Releasing any one of the digits clears the flag, even if another digit is still
            // held.
            valuePressed = false;
        }

        if (Input.GetKeyDown(KeyCode.LeftAlt))
        {
            RotationMode = !RotationMode;
            // Lets listeners of WantRepaint redraw after the mode toggle.
            WantRepaint.Dispatch();
        }

        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            ctrlPressed = true;
        }
        else if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            ctrlPressed = false;
        }
    }

    /// <summary>
    /// Pass false to keep the existing snapshot, for example one produced by generation, rather
    /// than rebuilding it from the grid.
    /// </summary>
    public void Save(bool create = true)
    {
        if (create)
        {
            Create();
        }

        if (currentLoadedLevel == null)
        {
            Debug.LogError("No level specified.");
        }
        else
        {
            if (levelName == String.Empty)
            {
                // An unnamed level gets a timestamp name, for example "250314-0930" for 09:30.
                levelName = String.Format("{0:yyMMdd-HHmm}", DateTime.Now);
            }
            currentLoadedLevel.name = levelName;
            currentLoadedLevel.id = levelID;
        }
    }

    public void Load()
    {
        // Clearing first matters because LoadLevel only overwrites the cells present in the model.
        Clear();

        if (currentLoadedLevel == null)
        {
            Debug.LogError("No level specified.");
        }
        else
        {
            levelID = currentLoadedLevel.id;
            levelName = currentLoadedLevel.name;
            editorLevelView.LoadLevel(currentLoadedLevel);
        }
    }

	private void OnDestroy()
	{
		LevelGeneratorWrapper.LevelGenerationComplete -= OnLevelGenerated;
		initialized = false;
	}
}
