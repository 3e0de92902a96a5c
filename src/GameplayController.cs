/*
 * Sets up one level when the scene starts and connects the gameplay model, the level view and
 * TApi. Start takes the level from the level pack entry selected by TApi.currentLevel, else from a
 * level loaded in the editor controller, else from an asynchronously generated random level. Every
 * path ends in Initialize, which stores the model, subscribes to its events, initializes it and
 * then builds the view. Tile input flows from the view into the model, move results flow back to
 * the view for animation, and a win is reported to TApi once all animations finish. OnDestroy
 * detaches each handler it may have attached.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Api;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Utils.AnimationSequencer;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;
using UnityEngine;
using UnityEngine.Events;

public class GameplayController : Singleton<GameplayController>
{     
    private GameplayModel gameplayModel;
    private LevelView levelView;
    private bool gameplayInitialized;

    [SerializeField] private LevelPacksConfig levelPacksConfig;
    [SerializeField] private GameplayTutorialText tutorialText;
    
    private bool generatorCallbackAttached;
    public bool hintsEnabled = true;
    private AnimationSequencer animationSequencer;

    private void Awake()
    {
        TApi.HintsActivated += OnTurnOnHints;
        TApi.HintsDeactivated += OnTurnOffHints;
    }

    // Use this for initialization
	private void Start ()
	{
	    // A null current level, a negative first or second index, or no matching entry falls
	    // through to the editor or generated level.
	    if (TApi.currentLevel != null && TApi.currentLevel.first >= 0 && TApi.currentLevel.second >= 0 && levelPacksConfig.GetLevel(TApi.currentLevel) != null)
	    {
	        var levelToLoad = levelPacksConfig.GetLevel(TApi.currentLevel);
            
            // Hints start on only for tutorial levels, replacing the field's default of true.
            hintsEnabled = levelToLoad.isTutorial;

	        LevelModel levelModel = null;

	        // These are exact type checks, so a subclass of either type matches neither branch and
	        // a null level model is passed on.
	        if (levelToLoad.GetType() == typeof(SerializedLevelModel))
	        {
	            levelModel = LevelFactory.CreateLevelModel(levelToLoad as SerializedLevelModel);
            }
	        else if (levelToLoad.GetType() == typeof(BakedLevelConfig))
	        {
	            var castedLevel = levelToLoad as BakedLevelConfig;
	            // A baked level is rebuilt from its stored seed and parameters id rather than from
	            // stored tiles.
	            levelModel = LevelGeneratorWrapper.GeneratePrebakedLevel(castedLevel.seed, castedLevel.parametersID);   
	        }


            Initialize(new GameplayModel(levelModel));
        }
	    else if (!HandleEditorLevel())
	    {
            // The handler is attached before generation starts so the completion is caught even if
            // raised during the call.
            LevelGeneratorWrapper.LevelGenerationComplete += OnGenerationComplete;
	        // Lets OnDestroy detach the handler if the scene goes away before generation finishes.
	        generatorCallbackAttached = true;
            LevelGenerator.ResetRandomGenerator();
            LevelGeneratorWrapper.GenerateLevel(Random.Range(0, int.MaxValue), 0);
            FindObjectOfType<GameplayCamera>().Activate();
	    }

        animationSequencer = AnimationSequencer.Instance;
        // Subscribed on every path, after any synchronous Initialize above.
        animationSequencer.OnAllSequencesComplete += OnAllAnimationsCompleted;
	}

    private void OnGenerationComplete(LevelModel levelModel, int seed)
    {
        // One-shot handler: it detaches itself before initializing the generated level.
        LevelGeneratorWrapper.LevelGenerationComplete -= OnGenerationComplete;
        generatorCallbackAttached = false;
        Initialize(new GameplayModel(levelModel));
    }

    private void OnAllAnimationsCompleted()
    {
        // Completions while the game is not won do nothing, so the win is reported only after the
        // last animation sequence of the winning move ends.
        if (gameplayModel.gameplayWon)
        {
	        TApi.GameplayWon(gameplayModel.Points.first, gameplayModel.Points.second, AnimationConstants.Instance.RESULT_WAIT_TIME);
        }
    }

    /// <summary>
    /// Event handlers are attached before the model's Initialize so events it raises are received;
    /// the view is built last because it reads the initialized model.
    /// </summary>
    private static void Initialize(GameplayModel gameplayModel)
    {
        Instance.gameplayModel = gameplayModel;
        Instance.gameplayModel.MoveCompleted += Instance.OnMoveCompleted;
        Instance.gameplayModel.PointsChanged += Instance.OnPointsChanged;
        Instance.gameplayModel.Initialize();
        Instance.gameplayInitialized = true;
        Instance.CreateLevelView();
    }

    private void OnTurnOnHints()
    {
        hintsEnabled = true;
        levelView.AnimateHints();
    }

    private void OnTurnOffHints()
    {
        hintsEnabled = false;
        levelView.DisableHints();
    }

    private void OnPointsChanged()
    {
        StartCoroutine(NotifyPointsChanged());
    }

    IEnumerator NotifyPointsChanged()
    {
        // Defers the report so StarsChanged runs outside the model's event call and reads Points
        // afterwards.
        yield return new WaitForSeconds(0);
        TApi.StarsChanged(gameplayModel.Points.first, gameplayModel.Points.second);
    }

    private void OnMoveCompleted(GameplayEventData gameplayEventData)
    {
        // The win flag lets the view treat the final move's animation differently.
        levelView.AnimatePlayerMove(gameplayEventData, gameplayModel.gameplayWon);
    }

    private void CreateLevelView()
    {
        levelView = LevelViewFactory.CreateLevelView(gameplayModel.levelModel);
        levelView.TileViewInputOcurred += OnTileViewInputOcurred;
        
        levelView.Initialize(gameplayModel);
    }

    private void OnTileViewInputOcurred(int id)
    {
        gameplayModel.HandlePlayerInput(id);
    }

    private bool HandleEditorLevel()
    {
        var loadedLevel = LevelEditorController.GetCurrentLoadedLevel();
        
        // The camera is activated whether or not an editor level exists.
        FindObjectOfType<GameplayCamera>().Activate();
        if (loadedLevel != null)
        {
            Initialize(new GameplayModel(LevelFactory.CreateLevelModel(loadedLevel)));
            return true;
        }
        return false;  
    }

    private void OnDestroy()
	{
        if (levelView != null)
        {
            levelView.TileViewInputOcurred -= OnTileViewInputOcurred;
        }

        // The flag guards against detaching from a model whose handlers were never attached.
        if (gameplayModel != null && gameplayInitialized)
	    {
            gameplayModel.MoveCompleted -= OnMoveCompleted;
            gameplayModel.PointsChanged -= OnPointsChanged;
        }

        if (generatorCallbackAttached)
        {
            generatorCallbackAttached = false;
            LevelGeneratorWrapper.LevelGenerationComplete -= OnGenerationComplete;
        }

        if (animationSequencer != null)
        {
            animationSequencer.OnAllSequencesComplete -= OnAllAnimationsCompleted;
        }

        TApi.HintsActivated -= OnTurnOnHints;
        TApi.HintsDeactivated -= OnTurnOffHints;
    }
}
