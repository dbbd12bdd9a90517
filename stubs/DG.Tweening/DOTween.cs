// Stands in for the DOTween library: the game only imports its namespace.
namespace DG.Tweening {
	public static class DOTween {
	}
}
