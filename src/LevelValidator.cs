/// <summary>
/// Base for level checks that can hold optional integer parameters.
/// </summary>
public abstract class LevelValidator
{
	protected int[] parameters;

	public abstract bool Validate(LevelModel levelModel, int parameter = -1);

	protected LevelValidator(params int[] parameters)
	{
		this.parameters = parameters;
	}
}
