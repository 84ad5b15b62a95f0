// Stand-in for the Facebook SDK (Facebook.Unity): only the namespace, which a script imports and
// does not use.
namespace Facebook.Unity
{
    static class Namespace
    {
    }
}
