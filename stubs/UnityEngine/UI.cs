// Stand-in for Unity's UI package (UnityEngine.UI): the scripts import the namespace and use none of it.
namespace UnityEngine.UI {
	public class Text : Behaviour { }
}
