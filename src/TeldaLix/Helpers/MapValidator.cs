/*
 * Base of map checks: subclasses keep constructor parameters and judge maps in Validate.
 */
namespace TeldaLix.Helpers
{
	public abstract class MapValidator
	{
		protected int[] parameters;

		protected MapValidator(int[] parameters)
		{
			this.parameters = parameters;
		}

		public abstract bool Validate(MapModel mapModel, int parameter = -1);
	}
}
