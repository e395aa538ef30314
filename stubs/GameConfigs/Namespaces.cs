// Stand-in for the maker's SDK namespaces the game imports; nothing in them is used.

namespace YourCommonTools
{
}

namespace PriroVexGamesSetup
{
}
