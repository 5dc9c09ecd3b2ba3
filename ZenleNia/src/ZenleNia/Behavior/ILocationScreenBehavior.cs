/*
 * Screen state: a read-only count and orientation, plus settable button text and visibility flags.
 */
namespace ZenleNia.Behavior
{
	public interface ILocationScreenBehavior
	{
		int LocationCount { get; }
		bool IsPortrait { get; }
		string SwitchButtonText { get; set; }
		bool IsSwitchButtonVisible { get; set; }
		bool IsLocateMeButtonVisible { get; set; }
		bool IsLocationListVisible { get; set; }
	}
}
