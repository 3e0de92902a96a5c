/*
 * Adapts view methods to the animation sequencer. Each class subclasses BaseAnimation for one view
 * type, and its Execute forwards to a single method on the target, returning that method's float
 * to the sequencer. EnergizeAnimation is the only wrapper with its own setting, a delay. The
 * rotate, energize and connection-show wrappers pass true to their view calls.
 */
using PrineRex.Utils.AnimationSequencer;

public class RotateAnimation : BaseAnimation<TileView>
{
	protected override float Execute(TileView target)
	{
		return target.ApplyRotation(true);
	}
}

public class EnergizeAnimation : BaseAnimation<TileView>
{
	/// <summary>
	/// Set at construction and passed unchanged on every Execute; it defaults to 0.
	/// </summary>
	private float delay;
	public EnergizeAnimation(float delay = 0)
	{
		this.delay = delay;
	}

	protected override float Execute(TileView target)
	{
		return target.Energize(delay,true);
	}
}

public class DeenergizeAnimation : BaseAnimation<TileView>
{
	protected override float Execute(TileView target)
	{
		return target.Deenergize();
	}
}

public class ConnectionEnergizeAnimation : BaseAnimation<ConnectionView>
{
	protected override float Execute(ConnectionView target)
	{
		return target.Show(true);
	}
}

public class ConnectionDeenergizeAnimation : BaseAnimation<ConnectionView>
{
	protected override float Execute(ConnectionView target)
	{
		return target.Hide();
	}
}

public class ConnectionWinAnimation : BaseAnimation<ConnectionView>
{
	protected override float Execute(ConnectionView target)
	{
		return target.AnimateWin();
	}
}

/// <summary>
/// GameplayBackground.AnimateWin returns 0 while its fades keep running, so this step reports 0.
/// </summary>
public class FlashWinAnimation : BaseAnimation<GameplayBackground>
{
	protected override float Execute(GameplayBackground target)
	{
		return target.AnimateWin();
	}
}

public class ShakeWinAnimation : BaseAnimation<LevelView>
{
	protected override float Execute(LevelView target)
	{
		return target.AnimateWin();
	}
}

public class DestinationWinAnimation : BaseAnimation<DestinationTileView>
{
	protected override float Execute(DestinationTileView target)
	{
		return target.AnimateWin();
	}
}

public class HintAnimation : BaseAnimation<TileView>
{
	protected override float Execute(TileView target)
	{
		return target.AnimateHint();
	}
}

public class TeleportSoundAnimation : BaseAnimation<TeleportTileView>
{
	protected override float Execute(TeleportTileView target)
	{
		return target.PlaySound();
	}
}
