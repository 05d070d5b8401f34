/// <summary>
/// Base contract for every ad type: a single init setup call.
/// </summary>
public interface IAdBase {

	void init();

}
