// Stand-in for the maker's Unity helper namespaces that the game imports without using a type of them
namespace PriveLio.Unity
{
}

namespace PriveLio.Unity.baseutility
{
}

namespace PriveLio.Unity.extensions
{
}
