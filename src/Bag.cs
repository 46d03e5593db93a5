// ModifierInfo.cs names the namespace Bag (using Bag;) but uses none of its types.
namespace Bag
{
}
