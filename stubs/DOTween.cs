// Stand-in for DOTween (DG.Tweening), which no registry serves: CS_Select_Menu4 imports the
// namespace and calls nothing in it, so it stays empty.
namespace DG.Tweening { }
