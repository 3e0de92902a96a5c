/*
 * Builds one view per non-empty tile of the level, forwards each pointer-down on a tile as its id
 * through TileViewInputOcurred, and turns each move into animation sequences for the sequencer. A
 * move runs the tile rotations first, then ApplyState, which clears every beam's active flag, sets
 * it again on the beams met while walking the model's energy graph from each source, and queues
 * darkening for whatever dropped out. Beam views come from ConnectionViewPool and are placed on
 * first use for their tile and side. Hints are recomputed after each move that does not win, and
 * cleared on a win.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Utils.AnimationSequencer;
using PrineRex.Utils.Math;
using PrineRex.Utils.Physics;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The board: builds the tile views and beams of a level, passes taps on, and turns each move's
/// energy graph into animation sequences.
/// </summary>
public class LevelView : MonoBehaviour
{
	public UnityAction<int> TileViewInputOcurred;

	private GameplayModel gameplayModel;
	/// <summary>
	/// Keyed by tile id, holding only non-empty tiles, so every id looked up here from move, hint
	/// or energy data must belong to a tile that got a view.
	/// </summary>
	private readonly Dictionary<int, TileView> tileViews = new Dictionary<int, TileView>();
	/// <summary>
	/// Beams this board has placed; ApplyState and WinSequence read their active flags.
	/// </summary>
	private readonly List<ConnectionView> connectionViews = new List<ConnectionView>();

	public void Initialize(GameplayModel gameplayModel)
	{
		this.gameplayModel = gameplayModel;
		name = "Level";
		var levelModel = gameplayModel.levelModel;
		for (int x = 0; x < levelModel.size.x; x++)
		{
			for (int y = 0; y < levelModel.size.y; y++)
			{
				var tile = levelModel.GetTile(x, y);
				if (tile == null || tile.tileType == TileType.Empty)
					continue;
				var tileView = TileViewFactory.CreateTileView(tile, transform, levelModel);
				tileView.name = "Tile " + tile.id;
				// The handler captures its own copy of the id, so each tile reports itself.
				var id = tile.id;
				tileView.GetComponent<Collider2DCallbacksHandler>().PointerDown += eventData => OnTileInput(id);
				tileViews[id] = tileView;
			}
		}

		// The start state is applied without animation, so beams appear at full length at once.
		AnimationSequencer.Instance.RunSequence(ApplyState(gameplayModel.GetCurrentConnectionData(), false));
		if (GameplayController.Instance.hintsEnabled)
			AnimateHints();
	}

	private void OnTileInput(int id)
	{
		if (TileViewInputOcurred != null)
			TileViewInputOcurred(id);
	}

	public void AnimatePlayerMove(GameplayEventData data, bool gameplayWon)
	{
		var sequence = new AnimationSequence();
		var rotations = new AnimationSequence(true);
		// Rotations go into the sequence before ApplyState, so the beams change only after the
		// tiles have turned.
		foreach (var id in data.rotatedTilesID)
			rotations.Add(new AnimationSequence(tileViews[id]).Add(new RotateAnimation()));
		sequence.Add(rotations);
		// The sound depends on how many tiles turned: more than one plays the link sound, exactly
		// one the single sound, none plays nothing.
		if (data.rotatedTilesID.Count > 1)
			AudioController.PlayLinkRotateSound();
		else if (data.rotatedTilesID.Count == 1)
			AudioController.PlayRotateSund();

		sequence.Add(ApplyState(data, true));
		if (gameplayWon)
		{
			AudioController.PlayWinSound();
			// Hints are cleared on a win instead of being recomputed.
			DisableHints();
			sequence.Add(WinSequence());
		}
		else if (GameplayController.Instance.hintsEnabled)
		{
			AnimateHints();
		}
		AnimationSequencer.Instance.RunSequence(sequence);
	}

	/// <summary>
	/// Hints mark the tiles on the solution's paths that are not yet turned right.
	/// </summary>
	public void AnimateHints()
	{
		var hinted = new HashSet<int>();
		// Every tile on the hint graph is collected, whether a node's own tile or a tile a beam
		// passes through.
		foreach (var nodes in gameplayModel.GetHintData().tileConnections.Values)
		{
			foreach (var node in nodes)
			{
				hinted.Add(node.currentTileID);
				foreach (var connection in node.nextTileConnections)
					hinted.UnionWith(connection.passingTilesID);
			}
		}

		var sequence = new AnimationSequence(true);
		foreach (var pair in tileViews)
		{
			// A collected tile is hinted only while the model says it is not yet turned right.
			var show = hinted.Contains(pair.Key) && !gameplayModel.levelModel.GetTile(pair.Key).IsProperlyRotated();
			// Tiles that no longer qualify are hidden at once, outside the sequence; hints already
			// showing are not animated again.
			if (!show)
				pair.Value.HideHint();
			else if (!pair.Value.IsHintShown)
				sequence.Add(new AnimationSequence(pair.Value).Add(new HintAnimation()));
		}
		AnimationSequencer.Instance.RunSequence(sequence);
	}

	public void DisableHints()
	{
		foreach (var tileView in tileViews.Values)
			tileView.HideHint();
	}

	/// <summary>
	/// The board's pre-win pulse; the sequencer waits for the pre-win time.
	/// </summary>
	public float AnimateWin()
	{
		var constants = AnimationConstants.Instance;
		var scale = transform.localScale;
		// The board grows after PRE_WIN_LEVEL_SIZE_ANIMATION_BEFORE, then goes back to the scale
		// read above from PRE_WIN_DURATION on.
		transform.DOScale(scale * constants.PRE_WIN_LEVEL_SIZE_FACTOR, constants.PRE_WIN_LEVEL_SIZE_ANIMATION_TIME)
			.SetDelay(constants.PRE_WIN_LEVEL_SIZE_ANIMATION_BEFORE).SetEase(constants.PRE_WIN_LEVEL_SIZE_EASING);
		transform.DOScale(scale, constants.POST_WIN_LEVEL_SIZE_ANIMATION_TIME)
			.SetDelay(constants.PRE_WIN_DURATION).SetEase(constants.POST_WIN_LEVEL_SIZE_EASING);
		return constants.PRE_WIN_DURATION;
	}

	private AnimationSequence WinSequence()
	{
		var sequence = new AnimationSequence(true);
		sequence.Add(new AnimationSequence(GameplayBackground.Instance).Add(new FlashWinAnimation()));
		sequence.Add(new AnimationSequence(this).Add(new ShakeWinAnimation()));
		foreach (var tileView in tileViews.Values)
			if (tileView is DestinationTileView)
				sequence.Add(new AnimationSequence(tileView).Add(new DestinationWinAnimation()));
		foreach (var connectionView in connectionViews)
			if (connectionView.active)
				sequence.Add(new AnimationSequence(connectionView).Add(new ConnectionWinAnimation()));
		return sequence;
	}

	/// <summary>
	/// Marks the beams and tiles the model now has lit, then returns the animation: first what went
	/// dark, then the beams running out from each source, each tile lighting as its beam arrives.
	/// </summary>
	private AnimationSequence ApplyState(GameplayEventData data, bool animate)
	{
		// All flags are cleared first so that, after the walk below, active marks exactly the
		// beams of the new graph; darken relies on this.
		foreach (var connectionView in connectionViews)
			connectionView.active = false;

		var lightUp = new AnimationSequence(true);
		foreach (var nodes in data.tileConnections.Values)
		{
			// Only the first node of each list starts a chain; further nodes are reached through
			// the targets of its connections.
			if (nodes.Count > 0)
				lightUp.Add(EnergizeNode(nodes[0], animate));
		}

		var darken = new AnimationSequence(true);
		foreach (var connectionView in connectionViews)
			if (!connectionView.active && connectionView.IsVisible)
				darken.Add(new AnimationSequence(connectionView).Add(new ConnectionDeenergizeAnimation()));
		// A tile view is updated only where its flag differs from the model; lighting is left to
		// the EnergizeNode chain, so only tiles going dark are queued here.
		foreach (var pair in tileViews)
		{
			var energized = gameplayModel.levelModel.GetTile(pair.Key).IsEnergized();
			if (pair.Value.energized == energized)
				continue;
			pair.Value.energized = energized;
			if (!energized)
				darken.Add(new AnimationSequence(pair.Value).Add(new DeenergizeAnimation()));
		}

		return new AnimationSequence().Add(darken).Add(lightUp);
	}

	private AnimationSequence EnergizeNode(TileConnectionData node, bool animate)
	{
		var sequence = new AnimationSequence(tileViews[node.currentTileID]).Add(Energize(animate));
		var branches = new AnimationSequence(true);
		foreach (var connection in node.nextTileConnections)
		{
			var branch = new AnimationSequence();
			// A zero direction has no beam: nothing is drawn, and the teleport sound is added only
			// when animating into a TeleportTileView.
			if (connection.direction != Point2D.zero)
			{
				var beam = GetConnectionView(node.currentTileID, connection);
				// A non-animated pass shows the beam at full length.
				var show = animate ? (IAnimation)new ConnectionEnergizeAnimation() : new ShowAnimation();
				branch.Add(new AnimationSequence(beam).Add(show));
				// Tiles the beam passes through light in order after the beam.
				foreach (var id in connection.passingTilesID)
					branch.Add(new AnimationSequence(tileViews[id]).Add(Energize(animate)));
			}
			else if (animate && tileViews[connection.target.currentTileID] is TeleportTileView)
			{
				branch.Add(new AnimationSequence(tileViews[connection.target.currentTileID]).Add(new TeleportSoundAnimation()));
			}

			// A tile the beam reaches without lighting is left as it is by Energize.
			if (connection.target != null)
				branch.Add(EnergizeNode(connection.target, animate));
			branches.Add(branch);
		}
		return sequence.Add(branches);
	}

	private IAnimation Energize(bool animate)
	{
		return animate ? new EnergizeAnimation() : (IAnimation)new EnergizeNowAnimation();
	}

	private bool IsEnergized(int id)
	{
		return gameplayModel.levelModel.GetTile(id).IsEnergized();
	}

	/// <summary>
	/// The beam from a tile out by one side, placed from the tile to the next tile in line, or to
	/// the board's edge.
	/// </summary>
	private ConnectionView GetConnectionView(int tileID, SingleConnection connection)
	{
		// A view already placed for this tile and side is reused as it stands; only a new one is
		// positioned and sized.
		var view = ConnectionViewPool.GetExistingConnectionView(tileID, connection.direction);
		if (view == null)
		{
			view = ConnectionViewPool.GetNewConnectionView(transform);
			view.gameObject.SetActive(false);
			view.tileID = tileID;
			view.direction = connection.direction;
			view.name = "Beam " + tileID + " " + connection.direction.ToDirection();
			if (!connectionViews.Contains(view))
				connectionViews.Add(view);

			var levelModel = gameplayModel.levelModel;
			var start = tileViews[tileID].transform.localPosition;
			float length;
			if (connection.target != null)
			{
				length = (tileViews[connection.target.currentTileID].transform.localPosition - start).magnitude;
				// A beam into a tile that does not face back stops at its edge.
				if (!IsEnergized(connection.target.currentTileID))
					length -= 0.5f;
			}
			else
			{
				var position = levelModel.GetTile(tileID).position;
				int steps = 0;
				// Counts steps until the first position off the board, the failing step included.
				// Example: tile at x = 2, direction (1, 0), a board 5 wide: x = 3 and 4 pass and 5
				// fails, so steps = 3 and length = 2.5, from the tile centre to the board edge if
				// ValidatePosition accepts exactly the on-board positions.
				do { position = position + connection.direction; steps++; } while (levelModel.ValidatePosition(position));
				length = steps - 0.5f;
			}
			var offset = 0f;
			// The offset is 0 when the tile lists no distance for this side; when several match,
			// the last one wins.
			foreach (var distance in tileViews[tileID].connectionDistances)
				if (distance.direction == connection.direction)
					offset = distance.distance;

			// The start moves out by the offset and the length shrinks by the same amount, so the
			// far end stays put. Example: length 2.5 and offset 0.3 give a beam of 2.2 starting
			// 0.3 from the centre.
			view.length = length - offset;
			view.transform.localPosition = start + new Vector3(connection.direction.x, connection.direction.y, 0f) * offset;
			view.transform.localRotation = Quaternion.Euler(0f, 0f, GameplayViewUtils.GetRotationInDegrees((int)connection.direction.ToDirection()));
		}
		// Marks the beam as wanted by the graph now being applied, whether it is new or reused.
		view.active = true;
		return view;
	}

	/// <summary>
	/// The start state is drawn at once, without the beams running.
	/// </summary>
	private class ShowAnimation : BaseAnimation<ConnectionView>
	{
		protected override float Execute(ConnectionView target) { return target.Show(false); }
	}

	private class EnergizeNowAnimation : BaseAnimation<TileView>
	{
		/// <summary>
		/// Lights the tile with no delay and without animating.
		/// </summary>
		protected override float Execute(TileView target) { return target.Energize(0f, false); }
	}
}
