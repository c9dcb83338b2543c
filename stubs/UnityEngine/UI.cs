// Stand-in for Unity's UI components that the scripts name: plain behaviours with nothing drawn.
namespace UnityEngine.UI {
	public class Button : Behaviour { }
	public class Slider : Behaviour { }
}
