// Stand-in for the DOTween library: the scripts name the namespace and use none of its members.
namespace DG.Tweening
{
}
