// Stands in for the Unity engine's Material: a named object and nothing more, as nothing here renders.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
