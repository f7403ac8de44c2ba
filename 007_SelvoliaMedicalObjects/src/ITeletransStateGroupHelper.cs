/*
 * Maps a single state value to the group that contains it.
 */
namespace Selvolia.Medical.Objects
{
	public interface ITeletransStateGroupHelper<TStateGroup, TState>
	{
		TStateGroup GetGroupByState(TState _state);
	}
}
