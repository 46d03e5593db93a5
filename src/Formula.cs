// The files name the namespace Formula (using Formula;) but use none of its types.
namespace Formula
{
}
