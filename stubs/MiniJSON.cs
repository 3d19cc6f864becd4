// Stand-in for the Facebook SDK's MiniJSON: AdManager imports the namespace and calls nothing in it.
namespace Facebook.MiniJSON
{
}
