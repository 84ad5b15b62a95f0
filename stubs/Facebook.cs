// Stand-in for the Facebook SDK (Facebook.Unity): only the namespace, which a script imports and
// does not use; an empty internal class makes it known to the scripts' build.
namespace Facebook.Unity
{
    static class Namespace
    {
    }
}
