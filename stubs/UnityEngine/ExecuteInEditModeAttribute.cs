// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine): marker attribute; there is no editor here.
namespace UnityEngine
{
    public sealed class ExecuteInEditModeAttribute : System.Attribute { }
}
