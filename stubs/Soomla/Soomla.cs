// Stand-in for the Soomla store plugin: src/LudoStandardView.cs has `using Soomla.Store;` but uses
// nothing from it, so the namespace is all there is.
namespace Soomla.Store
{
}
